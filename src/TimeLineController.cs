using UnityEngine;
using UnityEngine.SceneManagement;

public class TimeLineController : MonoBehaviour
{
    public GameObject train;
    bool destruido=true;
    public static float timeLeft = 60.0f;

    // Start is called before the first frame update
    void Start()
    {
        // Statics survive scene reloads, so the countdown restarts at 20 here, not 60.
        TimeLineController.timeLeft = 20f;
        // Cleared for the same reason, or a reload would start the train at once.
        TrainController.timeToRoll = false;
    }

    // Update is called once per frame
    void Update()
    {
        TimeLineController.timeLeft -= Time.deltaTime;
        Debug.Log(timeLeft);
        // timeLeft keeps falling below zero; the flag is set again every frame.
        if(timeLeft <= 0f){
            TrainController.timeToRoll = true;
        }
        
    }
}
