using System;

namespace DraneTro.Advertisements
{
	/// <summary>
	/// The ad was closed before it rewarded. It is an OperationCanceledException, so the game's
	/// Catch&lt;OperationCanceledException&gt; steps swallow it.
	/// </summary>
	public class AdCanceledException : OperationCanceledException
	{
		public AdCanceledException()
			: base("Ad canceled")
		{
		}
	}
}
