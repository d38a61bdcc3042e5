namespace SelbeRio.Events
{
    /// <summary>
    /// The argument of a particle effect's callback. The callers pass null.
    /// </summary>
    public class ParticleSystemEvent
    {
    }
}
