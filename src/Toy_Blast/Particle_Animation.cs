namespace Toy_Blast
{
    /// <summary>
    /// The type of GamePlay's _animation field; nothing in the game plays it.
    /// </summary>
    class Particle_Animation
    {
    }
}
