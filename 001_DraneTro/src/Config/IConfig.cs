namespace DraneTro.Config
{
	/// <summary>
	/// Named config texts (JSON) plus the version and build of the config set they come from.
	/// </summary>
	public interface IConfig
	{
		string version { get; }

		string build { get; }

		string Get(string key);
	}
}
