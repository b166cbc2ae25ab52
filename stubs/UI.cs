// Stand-in for Unity's UI, written from what src/ calls; not Unity. A slider's value, kept within its range.
namespace UnityEngine.UI
{
	public class Slider : Component
	{
		float current;
		public float minValue { get; set; }
		public float maxValue { get; set; } = 1;
		public float value { get => current; set => current = System.Math.Clamp(value, minValue, maxValue); }
	}
}
