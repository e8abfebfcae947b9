/*
 * Reads the device position once through Unity's location service, reports it to a callback, and
 * computes great-circle distances in kilometres. GetLocation runs GetGPS as a coroutine, so the
 * component must be active. GetGPS calls the callback exactly once, with either an error code and
 * message or the coordinates. Instance stays null until a LocationHelp has run Awake.
 */
using LitJson;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/**
 * @brief 获取定位信息
 */
public class LocationHelp : MonoBehaviour
{
	// 获取定位信息回调委托对象原型
	public delegate void GetLocationCallback(LocationInfo location);

	// 获取定位信息实例方法对象
	public static GetLocationCallback GetUserLocation;

	//单例
	public static LocationHelp _instance = null;

	public static LocationHelp Instance
	{
		get
		{
			return _instance;
		}
	}


	/**
	 * @brief 在start之前，为单例对象赋值
	 */
	private void Awake()
	{
		// A later Awake on another LocationHelp replaces the stored instance.
		_instance = this;
	}


	/**
	 * @brief 获取用户地理位置
	 * @param callback 获取位置信息回调
	 */
	public void GetLocation(GetLocationCallback callback)
	{
		StartCoroutine(GetGPS(callback));
	}



	/// <summary>
	/// 开启服务获取位置信息
	/// </summary>
	/// <param name="callback">回调方法</param>
	/// <returns></returns>
	IEnumerator GetGPS(GetLocationCallback callback)
	{
		LocationInfo info = new LocationInfo();
		//先判断用户是否开启GPS
		if (!Input.location.isEnabledByUser)
		{
			info.errcode = LocationError.ERROR_NOT_ENABLED;
			info.error = "用户未开启GPS";
			Debug.Log("用户未开启GPS");
			callback(info);
			yield break;
		}

		//开启位置服务
		Input.location.Start(5f, 5f);

		//5秒超时设置
		int maxWait = 5;

		//判断位置服务状态
		while (Input.location.status == LocationServiceStatus.Initializing&&maxWait > 0)
		{
			// Polls once per second while the service initialises, at most five times, so the wait
			// lasts about five seconds.
			yield return new WaitForSeconds(1);
			maxWait--;
		}

		if (maxWait < 1)
		{
			info.errcode = LocationError.ERROR_TIMEOUT;
			info.error = "获取GPS信息超时";
			Debug.Log("获取GPS信息超时");
			callback(info);
			yield break;
		}

		if (Input.location.status == LocationServiceStatus.Failed)
		{
			info.errcode = LocationError.ERROR_FAILED;
			info.error = "获取GPS信息失败";
			Debug.Log("获取GPS信息失败");
			callback(info);
			yield break;
		}

		// Reached only when the status is neither still Initializing nor Failed; the values come
		// from the last fix the service holds.
		info.latitude =Input.location.lastData.latitude;
		info.longitude=Input.location.lastData.longitude;
		info.altitude=Input.location.lastData.altitude;
		info.horizontalAccuracy=Input.location.lastData.horizontalAccuracy;
		info.verticalAccuracy=Input.location.lastData.verticalAccuracy;
		info.timestamp=Input.location.lastData.timestamp;

		callback(info);
	}

	/// <summary>
	/// 计算两个位置之间的距离
	/// </summary>
	public static float GetDistance(LocationInfo info1, LocationInfo info2)
	{
		// Out-of-range coordinates return 0, the same result as two identical points. The
		// haversine formula uses a radius of 6378.137 km, so a 1° latitude difference gives
		// 0.0174533 rad × 6378.137 ≈ 111.3195 km.
		if (Mathf.Abs(info1.latitude) > 90.0 || Mathf.Abs(info2.latitude) > 90.0)
		{
			return 0;
		}
		if (Mathf.Abs(info1.longitude) > 180.0 || Mathf.Abs(info2.longitude) > 180.0)
		{
			return 0;
		}
		float radLat1 = rad(info1.latitude);
		float radLat2 = rad(info2.latitude);
		float a = radLat1 - radLat2;
		float b = rad(info1.longitude) - rad(info2.longitude);
		float d = 2 * Mathf.Asin(Mathf.Sqrt(Mathf.Pow(Mathf.Sin(a / 2), 2) + Mathf.Cos(radLat1) * Mathf.Cos(radLat2) * Mathf.Pow(Mathf.Sin(b / 2), 2)));
		d = d * 6378.137f;
		// Rounds to four decimals, i.e. 0.1 m; for example, 111.31949 becomes 111.3195.
		d = Mathf.Round(d * 10000) / 10000;

		return d;
	}

	//获取两个位置之间距离
	public static float GetPlayerDistance(CmdBaofang.CPosition info1, CmdBaofang.CPosition info2)
	{
		// Same computation as GetDistance, with fY checked as latitude (±90) and fX as longitude
		// (±180).
		if (Mathf.Abs(info1.fY) > 90.0 || Mathf.Abs(info2.fY) > 90.0)
		{
			return 0;
		}
		if (Mathf.Abs(info1.fX) > 180.0 || Mathf.Abs(info2.fX) > 180.0)
		{
			return 0;
		}
		float radLat1 = rad(info1.fY);
		float radLat2 = rad(info2.fY);
		float a = radLat1 - radLat2;
		float b = rad(info1.fX) - rad(info2.fX);
		float d = 2 * Mathf.Asin(Mathf.Sqrt(Mathf.Pow(Mathf.Sin(a / 2), 2) + Mathf.Cos(radLat1) * Mathf.Cos(radLat2) * Mathf.Pow(Mathf.Sin(b / 2), 2)));
		d = d * 6378.137f;
		d = Mathf.Round(d * 10000) / 10000;

		return d;
	}

	/// <summary>
	/// Converts degrees to radians; for example, 180 becomes π.
	/// </summary>
	private static float rad(float d)
	{
		return d * Mathf.PI / 180.0f;
	}
}
