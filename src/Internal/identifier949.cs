/*
 * Forwards ErrorLog writes to the channel's WriteError, tagged with the source given at
 * construction and passed an empty callback.
 */
using System.Collections.Generic;

namespace PlayerIOClient.Internal
{
    internal class identifier949 : ErrorLog
	{
		private string source;
		private identifier115 channel;
		
		public identifier949(identifier115 channel, string source)
		{
			this.channel = channel;
			this.source = source;
		}
		
		public override void WriteError(string error, string details, string stacktrace, Dictionary<string, string> extraData)
		{
            // Any exception is swallowed, so writing an error never throws to the caller.
            try
            {
                channel.WriteError(source, error, details, stacktrace, extraData, null, err => { });
            }
            catch
            {
                
            }
		}
	}
}
