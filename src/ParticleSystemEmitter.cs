/*
 * Plain helper class that emits one particle from a given system.
 */
using UnityEngine;

public class ParticleSystemEmitter {

    public void EmitParticles(ParticleSystem particle)
    {
        particle.Emit(1);
    }
}
