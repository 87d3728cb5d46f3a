/*
 * Estimates the current server time by adding the device time elapsed since the last sync to the
 * Unix time received from the server. Updated must run after construction, or CurrentUnixTime logs
 * an error and returns int.MinValue.
 */
using UnityEngine;



[System.Serializable]
public class ServerDateModel
{
    // サーバから取るデータ.
    private int serverUnixTime = int.MaxValue;

    // Updatedを呼んだ時点のこのデバイス上のDateTime. 
    private System.DateTime lastUpdatedDeviceDateTime = System.DateTime.MinValue;

    public ServerDateModel(int serverUnixTime)
    {
        this.serverUnixTime = serverUnixTime;
    }

    /// <summary>
    /// サーバからUnixTimeを受け取ったら呼び出す
    /// </summary>
    public void Updated()
    {
        lastUpdatedDeviceDateTime = GetCurrentDeviceTime();
    }

	public int CurrentUnixTime()
	{
        if (lastUpdatedDeviceDateTime.Equals(System.DateTime.MinValue))
        {
            Debug.LogError("[ServerDateModel] please call Updated() before.");
            return int.MinValue;
        }

        // Example: server time 1000 with 90.7 seconds since Updated gives 1090, since fractions
        // are truncated. Using UTC on both readings keeps time-zone changes out.
        int elapsedSeconds = (int)(GetCurrentDeviceTime() - lastUpdatedDeviceDateTime).TotalSeconds;
        return serverUnixTime + elapsedSeconds;
	}

    /// <summary>
    /// Positive while basisUnixTime is still ahead, so 1200 against a current 1090 gives 110.
    /// </summary>
    public int ElapsedSeconds(int basisUnixTime)
    {
        return basisUnixTime - CurrentUnixTime();
    }

    private System.DateTime GetCurrentDeviceTime()
    {
        return System.DateTime.Now.ToUniversalTime();
    }
}
