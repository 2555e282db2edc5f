// Stand-in for Realistic Car Controller's car component (RCC_CarControllerV3): the steering wheel the driver
// sits at and an engine that is started and killed. Driving physics is not modelled.
using UnityEngine;

/// <summary>A drivable car.</summary>
public class RCC_CarControllerV3 : MonoBehaviour
{
    /// <summary>The steering wheel; the driver gets out beside it.</summary>
    public Transform SteeringWheel;

    /// <summary>Whether the engine runs.</summary>
    public bool engineRunning = true;

    public void StartEngine()
    {
        engineRunning = true;
    }

    public void KillEngine()
    {
        engineRunning = false;
    }
}
