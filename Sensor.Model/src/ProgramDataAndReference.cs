/*
 * Pairs a ProgramData with its ProgramReference in two public fields; the parameterless
 * constructor leaves both null, so readers must check before use.
 */
namespace Sensor.Model
{
    public class ProgramDataAndReference
    {
        public ProgramData ProgramData;

        public ProgramReference ProgramReference;

        public ProgramDataAndReference()
        { }

        public ProgramDataAndReference(ProgramData programData, ProgramReference programReference)
        {
            this.ProgramData = programData;
            this.ProgramReference = programReference;
        }
    }
}
