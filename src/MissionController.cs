using UnityEngine;

/// <summary>
/// Empty component: GameManager takes it from the object named "missionController".
/// </summary>
public class MissionController : MonoBehaviour {

}
