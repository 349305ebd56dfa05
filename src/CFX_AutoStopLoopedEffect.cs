using UnityEngine;

/// <summary>
/// Stops the particle system effectDuration seconds after each enable, letting existing particles
/// fade out.
/// </summary>
[RequireComponent(typeof(ParticleSystem))]
public class CFX_AutoStopLoopedEffect : MonoBehaviour
{
    //Time to particle system stops playing
    public float effectDuration = 2.5f;
    float m_destroyTimeDelta;

    void OnEnable()
    {
        // Reset on every enable so pooled effects time again.
        m_destroyTimeDelta = effectDuration;
    }

    void Update()
    {
        //Stop particle system
        if (m_destroyTimeDelta > 0)
        {
            m_destroyTimeDelta -= Time.deltaTime;
            if (m_destroyTimeDelta <= 0)
            {
                // Stop(true) also stops child particle systems.
                GetComponent<ParticleSystem>().Stop(true);
                //Disable helper scripts
                //This scripts is only for demonstration
                CFX_Demo_Translate script = gameObject.GetComponent<CFX_Demo_Translate>();
                if (script != null)
                {
                    script.enabled = false;
                }
            }
        }
    }
}
