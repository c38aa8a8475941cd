namespace Sensor.Model
{
    /// <summary>
    /// Exposes a common interface to the  pass/fail result for some of the
    /// entities defined in this namespace.
    /// </summary>
    public interface IDomainResult
    {
        /// <summary>
        /// Returns the pass/fail result of the inheriting class, if any,
        /// false otherwise.
        /// </summary>
        bool Result { get; }
    }
}
