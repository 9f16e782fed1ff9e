/*
 * Keeps portaAudio alive across scene loads and loads build-index scene 1 on any key press.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class splashController : MonoBehaviour
{

    public GameObject portaAudio;

    void Awake(){
        DontDestroyOnLoad(portaAudio);
    }

    void Update()
    {
        if (Input.anyKey) {
            SceneManager.LoadScene(1);
        }
    }

}
