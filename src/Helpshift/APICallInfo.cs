/*
 * Bundles the data for one API call: either identifiers, name and arguments, or a ManualResetEvent
 * alone. Each constructor sets only its own fields and leaves the others null.
 */
using System.Threading;

namespace Helpshift
{
	public class APICallInfo
	{
		public string instanceIdentifier;
		public string methodIdentifier;
		public string apiName;
		public object[] args;

		public ManualResetEvent resetEvent;

		public APICallInfo (string instanceIdentifier, string methodIdentifier, string apiName, object[] args)
		{
			this.instanceIdentifier = instanceIdentifier;
			this.methodIdentifier = methodIdentifier;
			this.apiName = apiName;
			this.args = args;
		}
		
		public APICallInfo (ManualResetEvent resetEvent)
		{
			this.resetEvent = resetEvent;
		}
	}
}
