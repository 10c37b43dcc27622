/*
 * Advances every particle system under this object that was found at Awake, inactive ones
 * included, by unscaled frame time each Update, so effects run regardless of Time.timeScale.
 */
using UnityEngine;

public class ParticleSystemIgnoreTimeScale : MonoBehaviour
{
    private ParticleSystem[] paricleSystemArray;

    void Awake()
    {
        paricleSystemArray = gameObject.GetComponentsInChildren<ParticleSystem>(true);
    }

    void Update()
    {
        foreach (var paricleSystem in paricleSystemArray)
        {
            paricleSystem.Simulate(Time.unscaledDeltaTime, true, false);
        }
    }
}
