/*
 * Contract for choosing a particle's spawn position from the emitter position and a shared random
 * source.
 */
using System;
using Microsoft.Xna.Framework;

namespace Supernova.Particles2D.Patterns
{
    public interface IEmissionPattern
    {
        Vector2 CalculateParticlePosition(Random random, Vector2 emitPosition);
    }
}
