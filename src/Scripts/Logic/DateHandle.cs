/*
 * Turns DateTime ticks (100 ns units) into Unix-epoch timestamps or elapsed times in seconds,
 * milliseconds or microseconds. TimeStamp1970 caches the tick count of 1970-01-01, filled by the
 * static constructor; InitTimeStamp1970 refills it if it has been set negative. The "1970" methods
 * subtract both a caller offset and that epoch, while the others measure only from the caller's
 * tick offset.
 */
using UnityEngine;
using System;

public static class DateHandle
{
	public static long TimeStamp1970;
	static DateHandle()
	{
		TimeStamp1970=-1;
		System.DateTime dt2=new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
		TimeStamp1970=dt2.Ticks;
	}

	public static int GetIntTimeStamp1970()
	{
		InitTimeStamp1970();
		// Convert.ToInt32 throws OverflowException once the seconds since the epoch exceed
		// int.MaxValue.
		return Convert.ToInt32(Ticks2Second(DateTime.UtcNow.Ticks-TimeStamp1970));
	}
	
	public static long GetLongTimeStamp1970()
	{
		InitTimeStamp1970();
		// Returns raw ticks since the epoch, not seconds.
		return DateTime.UtcNow.Ticks-TimeStamp1970;
	}

	public static long GetTimeStamp1970Sec(long offsetTicks)
	{
		InitTimeStamp1970();
		// With offsetTicks 0 this is whole seconds since the epoch; a positive offset moves the
		// result earlier.
		return Ticks2Second(DateTime.UtcNow.Ticks-offsetTicks - TimeStamp1970);
	}
	public static long GetTimeStamp1970Ms(long offsetTicks)
	{
		InitTimeStamp1970();
		return Ticks2Ms(DateTime.UtcNow.Ticks-offsetTicks - TimeStamp1970);
	}
	public static long GetTimeStamp1970Usec(long offsetTicks)
	{
		return Ticks2Usec(DateTime.UtcNow.Ticks-offsetTicks - TimeStamp1970);
	}
	/// <summary>
	/// Passing an earlier UtcNow.Ticks gives time elapsed since then, e.g. a value captured 2.5 s
	/// ago yields 2 here and 2500 from GetTimeStampMs.
	/// </summary>
	public static long GetTimeStampSec(long offsetTicks)
	{
		return Ticks2Second(DateTime.UtcNow.Ticks - offsetTicks);
	}
	public static long GetTimeStampMs(long offsetTicks)
	{
		return Ticks2Ms(DateTime.UtcNow.Ticks - offsetTicks);
	}
	public static long GetTimeStampUsec(long offsetTicks)
	{
		return Ticks2Usec(DateTime.UtcNow.Ticks - offsetTicks);
	}

	public static long Ticks2Usec(long ticks)
	{
		// Ten ticks make one microsecond; like the other conversions, integer division truncates.
		return ticks / 10;
	}
	public static long Ticks2Ms(long ticks)
	{
		return ticks / TimeSpan.TicksPerMillisecond;
	}
	public static long Ticks2Second(long ticks)
	{
		return ticks / TimeSpan.TicksPerSecond;
	}

	static void InitTimeStamp1970()
	{
		if(TimeStamp1970 < 0)
		{
			TimeStamp1970=new System.DateTime(1970, 1, 1,0,0,0,0).Ticks;
		}
	}


}
