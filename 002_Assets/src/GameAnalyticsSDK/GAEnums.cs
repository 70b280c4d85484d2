/*
 * Analytics enums for resource flow, progression, error severity and gender, each with Undefined
 * as zero.
 */
namespace GameAnalyticsSDK 
{
	public enum GAResourceFlowType
	{
		Undefined,
		Source,
		Sink
	};

	public enum GAProgressionStatus
	{
		Undefined,
		Start,
		Complete,
		Fail
	};

	public enum GAErrorSeverity
	{
		Undefined,
		Debug,
		Info,
		Warning,
		Error,
		Critical
	};

	public enum GAGender
	{
		Undefined,
		male,
		female
	};
}
