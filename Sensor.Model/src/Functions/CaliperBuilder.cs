/*
 * Registers the Caliper type with the base builder: type code, localized name, classes and the
 * fCaliper resource. It also creates Caliper instances on request.
 */
namespace Sensor.Model.Functions
{
    public class CaliperBuilder : FunctionBuilder
    {
        public CaliperBuilder()
            : base(
                Caliper.CaliperTypeCode, 
                Sensor.Properties.Resources.FunctionTypeNameCaliper,
                Caliper.Classes,
                Sensor.Properties.Resources.fCaliper)
        {
        }

        /// <summary>
        /// isTrackingFunction is not used; each call returns a new Caliper bound to this builder.
        /// </summary>
        public override Function BuildFunction(short key, bool isTrackingFunction, Program parent)
        {
            return new Caliper(key, parent, this);
        }
    }
}
