using System.Diagnostics;
using UnityEngine;

/// <summary>
/// Debug wrapper class
/// </summary>
public class D 
{
#region public static methods

	/// <summary>
	/// Log the specificed debug information.
	/// </summary>
	/// <param name="format">Format.</param>
	/// <param name="paramList">Parameter list.</param>
	[Conditional("DEBUG_LEVEL_LOG")]
	[Conditional("DEBUG_LEVEL_WARN")]
	[Conditional("DEBUG_LEVEL_ERROR")]
	public static void log( object format, params object[] paramList )
	{
		// Calls and their argument evaluation are removed unless one of the listed symbols is
		// defined. DEBUG_LEVEL_ERROR enables log, warn and error, while DEBUG_LEVEL_LOG enables
		// log only. A string is always passed through string.Format, so a stray brace with no
		// parameters throws; any other object is logged as is.
		if( format is string ) {
			UnityEngine.Debug.Log( string.Format( format as string, paramList ) );
		} else {
			UnityEngine.Debug.Log( format );
		}
	}


	/// <summary>
	/// Logs warning.
	/// </summary>
	/// <param name="format">Format.</param>
	/// <param name="paramList">Parameter list.</param>
	[Conditional("DEBUG_LEVEL_WARN")]
	[Conditional("DEBUG_LEVEL_ERROR")]	
	public static void warn( object format, params object[] paramList )
	{
		if( format is string ) {
			UnityEngine.Debug.LogWarning( string.Format( format as string, paramList ) );
		} else {
			UnityEngine.Debug.LogWarning( format );	
		}
	}	


	/// <summary>
	/// Writes error to log.
	/// </summary>
	/// <param name="format">Format.</param>
	/// <param name="paramList">Parameter list.</param>
	[Conditional("DEBUG_LEVEL_ERROR")]	
	public static void error( object format, params object[] paramList )
	{
		if( format is string ) {
			UnityEngine.Debug.LogError( string.Format( format as string, paramList ) );
		} else {
			UnityEngine.Debug.LogError( format );	
		}
	}	


	/// <summary>
	/// Assert the specified condition.
	/// </summary>
	/// <param name="condition">Condition.</param>
	[Conditional("UNITY_EDITOR")]
	[Conditional("DEBUG_LEVEL_LOG")]
	public static void assert( bool condition )
	{
		// This overload pauses the editor on failure; the message-only overload does not.
		assert( condition, string.Empty, true );
	}
	
	/// <summary>
	/// Assert the specified condition and assertString.
	/// </summary>
	/// <param name="condition">Condition.</param>
	/// <param name="assertString">Assert string.</param>
	[Conditional("UNITY_EDITOR")]
	[Conditional("DEBUG_LEVEL_LOG")]
	public static void assert( bool condition, string assertString )
	{
		assert( condition, assertString, false );
	}
	
	/// <summary>
	/// Assert the specified condition, assertString and pauseOnFail.
	/// </summary>
	/// <param name="condition">Condition.</param>
	/// <param name="assertString">Assert string.</param>
	/// <param name="pauseOnFail">If set to <c>true</c> pause on fail.</param>
	[Conditional("DEBUG_LEVEL_LOG")]
	[Conditional("UNITY_EDITOR")]
	public static void assert( bool condition, string assertString, bool pauseOnFail )
	{
		if(  condition == false )
		{
			UnityEngine.Debug.LogError( "assert failed! " + assertString );
			// Debug.Break pauses play mode in the editor.
			if( pauseOnFail )
				UnityEngine.Debug.Break();	
		} 
	}
#endregion
}
