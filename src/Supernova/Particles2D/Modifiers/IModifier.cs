/*
 * Contract for altering one particle each update, given its age, the total milliseconds and the
 * elapsed seconds.
 */
namespace Supernova.Particles2D.Modifiers
{
    public interface IModifier
    {
        void Update(float particleAge, double totalMilliseconds, double elapsedSeconds, Particle2D particle);
    }
}
