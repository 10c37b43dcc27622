/*
 * Drives every child particle system, including inactive ones, by hand on unscaled time, so
 * effects keep moving even when Time.timeScale is slowed or zero.
 */
using UnityEngine;

public class COperaEventParticle : MonoBehaviour
{
    private ParticleSystem[] paricleSystem;

    void Awake()
    {
        paricleSystem = gameObject.GetComponentsInChildren<ParticleSystem>(true);
    }

    void OnDisable()
    {
        if (gameObject.activeSelf && paricleSystem != null)
        {
            foreach (ParticleSystem p in paricleSystem)
            {
                p.Play();
            }
        }
    }

    void Update()
    {
        if (paricleSystem != null)
        {
            foreach (ParticleSystem p in paricleSystem)
            {
                // Each frame advances the systems with children included and without restarting
                // them.
                p.Simulate(Time.unscaledDeltaTime, true, false);
            }
        }
    }
}
