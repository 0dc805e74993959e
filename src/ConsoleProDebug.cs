using UnityEngine;
using Debug = UnityEngine.Debug;

#region Console Pro API
/// <summary>
/// A static API class for Console Pro that allows custom control over the console.
///
/// It sends these messages:
/// 	 * Watch - allows live values to be sent to the watch window. (See ConsoleProDebug.Watch)
/// 	 * Search - searches the console log window for a specific message
/// 	 * Filter - logs a message to a given filter
/// </summary>
public static class ConsoleProDebug
{
	/// <summary>
	/// Clear does nothing here.
	/// </summary>
	public static void Clear()
	{
	}

	public static void LogToFilter( string inLog, string inFilterName )
	{
		// Names and text are concatenated as-is into the quoted CPAPI command that is appended to
		// the log line.
		Debug.Log( inLog + "\nCPAPI:{\"cmd\":\"Filter\" \"name\":\"" + inFilterName + "\"}" );	
	}

	public static void Watch(string inName, string inValue)
	{
		// The name appears both in the text and in the command, so each name keeps one watch
		// entry.
		Debug.Log(inName + " : " + inValue + "\nCPAPI:{\"cmd\":\"Watch\" \"name\":\"" + inName + "\"}"); 
	}

	public static void Search( string inText )
	{
		Debug.Log( "\nCPAPI:{\"cmd\":\"Search\" \"text\":\"" + inText + "\"}" ); 
	}
}
#endregion
