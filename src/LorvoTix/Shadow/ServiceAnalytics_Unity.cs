/*
 * Concrete analytics service whose overrides all have empty bodies, so every LogEvent and
 * ViewEvent call, with or without a parameter dictionary, is silently dropped; the constructor
 * only chains to the base.
 */
using System.Collections.Generic;

namespace LorvoTix.Shadow {
	public class ServiceAnalytics_Unity : IServiceAnalytics_Unity
	{
		//---------------------------------------
		// CONSTRUCTOR
		//---------------------------------------
		public ServiceAnalytics_Unity() : base()
		{
			
		}
		//---------------------------------------
		public override void LogEvent(string name)
		{
			
		}
		//---------------------------------------
		public override void LogEvent(string name, Dictionary<string,string> dict)
		{

		}
		//---------------------------------------
		public override void ViewEvent(string name)
		{

		}
	}
}
