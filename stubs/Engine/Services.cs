// Stand-in for the engine maker's online services core (Unity.Services.Core), written for this project:
// not its code and no connection. Initialising logs the environment name it was given.
using System.Threading.Tasks;
using UnityEngine;

namespace Unity.Services.Core
{
	public class InitializationOptions
	{
		internal string environmentName;
	}

	public static class UnityServices
	{
		public static Task InitializeAsync(InitializationOptions options)
		{
			Debug.Log("Services initialized in environment " + options.environmentName);
			return Task.CompletedTask;
		}
	}
}

namespace Unity.Services.Core.Environments
{
	public static class EnvironmentsOptionsExtensions
	{
		public static InitializationOptions SetEnvironmentName(this InitializationOptions options, string environmentName)
		{
			options.environmentName = environmentName;
			return options;
		}
	}
}
