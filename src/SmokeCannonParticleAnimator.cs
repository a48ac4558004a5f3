/*
 * Grows every particle of the attached emitter on each physics step, so smoke puffs swell as they
 * age.
 */
using System;
using UnityEngine;
[Serializable]
public class SmokeCannonParticleAnimator : MonoBehaviour
{
    public void FixedUpdate()
    {
        var particles = particleEmitter.particles;
        for (int i = 0; i < particles.Length; i++)
            particles[i].size = particles[i].size + 100 * (0.3f * Time.fixedDeltaTime);
        particleEmitter.particles = particles;
    }
    public virtual void Main()
    {
    }
}
