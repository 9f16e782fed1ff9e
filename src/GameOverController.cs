using UnityEngine;
using UnityEngine.SceneManagement;


public class GameOverController : MonoBehaviour
{
  // Start is called before the first frame update
  void Start()
  {
      
  }

  // Update is called once per frame
  void Update()
  {
    // Any key or button returns to the first scene in the build list.
    if (Input.anyKey) {
      SceneManager.LoadScene(0);
      }
  }
}
