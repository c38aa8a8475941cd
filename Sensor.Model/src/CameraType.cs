/*
 * Lists the camera types; its one member, Gray8Bpp, has value 1.
 */
namespace Sensor.Model
{
    public enum CameraType
    {
        Gray8Bpp = 1
    };
}
