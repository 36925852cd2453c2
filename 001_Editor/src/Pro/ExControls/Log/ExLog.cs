using Pro.Common.Log;

namespace Pro.ExControls.Log
{
	public class ExLog
	{
		/// <summary>
		/// Set LogLevel before the first use of Log; later changes do not reach an existing logger.
		/// </summary>
		private static LogLevel _LogLevel = MyLogParent.DefaultLogLevel;
		private static
			MyLogParent _Log;
		public static LogLevel LogLevel
		{
			get { return _LogLevel; }
			set { _LogLevel = value; }
		}
		/// <summary>
		/// Created on first use with the "ExControls" name; setting it replaces the shared instance
		/// for all callers.
		/// </summary>
		public static MyLogParent Log
		{
			get
			{
				if (_Log == null)
				{
					_Log = new MyLogParent(LogLevel, "ExControls");
				}
				return _Log;
			}
			set { _Log = value; }
		}
	}
}
