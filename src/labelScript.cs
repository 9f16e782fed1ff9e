/*
 * Each frame writes the shared static countdown TimeLineController.timeLeft into textObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class labelScript : MonoBehaviour
{
    public Text textObject;
    public TimeLineController timeLineController;

    void Start()
    {
        
    }

    void Update()
    {
        textObject.text = TimeLineController.timeLeft.ToString();
    }
}
