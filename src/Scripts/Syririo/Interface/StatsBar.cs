/*
 * A ScalingBar that also holds a number display for its percentage.
 */
using SelbeRio.Visual;

namespace Scripts.Syririo.Interface
{
	public class StatsBar : ScalingBar
	{
		public ObjectSequenceNumberDisplay PercentageNumber;
	}
}
