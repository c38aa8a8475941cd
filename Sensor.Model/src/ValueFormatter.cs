/*
 * An abstract base for turning a value of type T, plus optional extra arguments, into a string.
 */
namespace Sensor.Model
{
	public abstract class ValueFormatter<T>
	{
		public abstract string Format(T value, params object[] args);
	}
}
