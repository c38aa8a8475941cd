/*
 * Registers the Angle type with the base builder: type code, localized name, classes and the
 * fAngle resource. It also creates Angle instances on request.
 */
namespace Sensor.Model.Functions
{
    public class AngleBuilder : FunctionBuilder
    {
        public AngleBuilder()
            : base(
                Angle.AngleTypeCode, 
                Sensor.Properties.Resources.FunctionTypeNameAngle,
                Angle.Classes,
                Sensor.Properties.Resources.fAngle)
        {
        }

        /// <summary>
        /// isTrackingFunction is not used; each call returns a new Angle bound to this builder.
        /// </summary>
        public override Function BuildFunction(short key, bool isTrackingFunction, Program parent)
        {
            return new Angle(key, parent, this);
        }
    }
}
