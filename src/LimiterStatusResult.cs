/*
 * Carries a limiter record's limit and current count.
 */
namespace SELBEVAN.LimitsCounter.Client
{
	public class LimiterStatusResult
	{
		public int Limit
		{
			get;
		}

		public int CurrentLimit
		{
			get;
		}

		public bool IsBlocked
		{
			get;
		}

		public LimiterStatusResult(  int limit , int currentLimit)
		{
			this.Limit = limit;
			this.CurrentLimit = currentLimit;
			// Reaching the limit blocks: limit 5, count 5 gives blocked.
			this.IsBlocked = this.CurrentLimit >= this.Limit;
		}
	}
}
