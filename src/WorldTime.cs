using System;

public class WorldTime
{
	/// <summary>
	/// Gets the current time.
	/// </summary>
	/// <value>The current time.</value>
	public static int CurrentTime { get { return Convert.ToInt32((DateTime.UtcNow.Subtract(new DateTime(2015,1,1)).TotalSeconds)); } }
	
	/// <summary>
	/// Seconds from the current time.
	/// </summary>
	/// <returns>The from now.</returns>
	/// <param name="time">Time.</param>
	public static int SecondsFromNow(int time)
	{
		// Negative once the time has passed.
		return time-CurrentTime;
	}
	
	/// <summary>
	/// Determines whether this time is in the future.
	/// </summary>
	/// <returns><c>true</c> if this is in the future this instance; otherwise, <c>false</c>.</returns>
	/// <param name="time">Time.</param>
	public static bool IsInFuture(int time)
	{
		return time > CurrentTime;
	}

	/// <summary>
	/// Determines whether the given time has passed.
	/// </summary>
	/// <returns><c>true</c> if this instance has passed the specified time; otherwise, <c>false</c>.</returns>
	/// <param name="time">Time.</param>
	public static bool HasPassed(int time)
	{
		// True at equality, so it is the exact complement of IsInFuture for one reading.
		return time <= CurrentTime;
	}
	
	/// <summary>
	/// Returns the time in a human readable format.
	/// </summary>
	/// <returns>The string.</returns>
	/// <param name="time">Time.</param>
	public static string TimeString (int time)
	{
		// 3725 gives "1:02" with seconds dropped, 125 gives "2:05", 45 gives "45".
		int h = ( time / (60 * 60));
		int m = (time % (60 * 60)) / 60;
	    int s = ((time % (60 * 60)) % 60);
		
		// Hours
		if(h > 0){
			return string.Format("{0}:{1}",h,m.ToString("D2"));
		}
		
		// Minutes
		if(m > 0){
			return string.Format("{0}:{1}",m,s.ToString("D2"));
		}
		
		return string.Format("{0}",s);
	}
}
