// Namespaces that the files name in their usings and that hold no types.
namespace Sensor.Geometry.Calculation
{
}

namespace Sensor.Features.Settings
{
}
