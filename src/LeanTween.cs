using System;
using UnityEngine;

#if UNITY_EDITOR
using UnityEditor;
#endif

public class LeanTweenPaths {
	
	private static Vector2 EaseIO = new Vector2(0.0f, 1.0f);
	
	private static int currentPoint;
	private static float timeNextPoint;
	private static float timeCurrentPoint;
	private static float param;
	private static float timePercent;
	
	public static Vector3 getPositionOnSpline(TweenDescr tween)
	{
		currentPoint = -1;

		if(tween.spline.constantSpeed)
		{
			timePercent = tween.passed / tween.time;

			float curTime = 0.0f;
			for(int i = 1; i < 6; i++) {
				curTime += tween.spline.timeKeys[i];
				if(timePercent < curTime) {
					currentPoint = i-1;

					break;
				}
			}
							
			// Each key is one stretch's share of the time, so the stretch found ends at the running sum.
			timeCurrentPoint = tween.time * (curTime - tween.spline.timeKeys[currentPoint+1]);

			timeNextPoint = tween.time * curTime;						
		}else {
			currentPoint = (int)Math.Floor(tween.passed / tween.spline.timeBetweenPoints);
			timeCurrentPoint = currentPoint * tween.spline.timeBetweenPoints;
			timeNextPoint = (currentPoint+1) * tween.spline.timeBetweenPoints;

			currentPoint++;
		}
		
		param = (tween.passed - timeCurrentPoint) / (timeNextPoint - timeCurrentPoint);
		param = MathUtils.Ease(param, EaseIO.x, EaseIO.y);
		
		if(currentPoint < 0) {
			return tween.spline.points[0];
		}else if(currentPoint >= tween.spline.numberOfPoints) {
			return tween.spline.points[tween.spline.numberOfPoints];
		}else {
			return GetHermiteInternal(tween.spline.points, currentPoint, param);
		}
	}
	
	private static Vector3 GetHermiteInternal( Vector3[] mNodes, int idxFirstPoint, float t ) {
    
		// precompute values to save time
    	float t2 = t*t;
    	float t3 = t2*t;
        
        Vector3 P0 = mNodes[idxFirstPoint-1];
 		Vector3 P1 = mNodes[idxFirstPoint];
 		Vector3 P2 = mNodes[idxFirstPoint+1];
 		Vector3 P3 = mNodes[idxFirstPoint+2];

        // compute tangents
 		float tangentFactor = 0.5f;

		Vector3 T1 = tangentFactor*(P2-P0);
		Vector3 T2 = tangentFactor*(P3-P1);
    
        // calc coefficients
        float a1 = 2*t3 - 3*t2 + 1;
        float a2 = -2*t3 + 3*t2;
        float a3 = t3 - 2*t2 + t;
        float a4 = t3 - t2;
        
        // calc the point on the spline
        return (a1*P1) + (a2*P2) + (a3*T1) + (a4*T2);
    }
}


public class InstanceFactory<T> : MonoBehaviour where T : class
{
    public static T getInstance(T _instance, string containerName)
    {
        T[] managers = FindObjectsOfType(typeof(T)) as T[];

        if (managers == null || managers.Length == 0)
        {
            GameObject go = new GameObject();
            go.name = containerName;
            
            DontDestroyOnLoad(go);

            _instance = go.AddComponent(typeof(T)) as T;

        }
        else
        {
            if(managers.Length > 1)
            {
                Debug.LogWarning("Multiple instances of Screen layout created!");
                for (int i = 0; i < managers.Length; i++)
                {
                    if(i == 0)
                        continue;
                    
                    Destroy(managers[i] as UnityEngine.Object);
                }
            }

            _instance = managers[0];
        }

        return _instance;
    }
}


public class MyFacebookManager : MonoBehaviour {

    static MyFacebookManager _instance;
    public static MyFacebookManager Instance {
        get {
            if( _instance == null )
            {
                _instance = InstanceFactory<MyFacebookManager>.getInstance(_instance, "MyFacebookManager");
            }

            return _instance;
        }
    }

    public DebugConsole debugConsole;

	private string[] loginPermissions;
	
	internal string[] GetLoginPermissions() {
		return loginPermissions;
	}

    private void Awake()
    {
        // A manager made by Instance has no console to log to.
        if (debugConsole != null)
            debugConsole.log("MyFacebookManager pre init");

        double ms1 = SystemTime.time;
        init();
        double ms2 = SystemTime.time;

        if (debugConsole != null)
            debugConsole.log("Facebook init = " + (ms2 - ms1));

        InitFacebookEvents();


		loginPermissions = new string[] {
			"user_id",
			"url_like",
		};

        if (debugConsole != null)
            debugConsole.log("MyFacebookManager post init");

    }

    private void InitFacebookEvents()
    {
    }

    private void CleanFacebookEvents()
    {
    }

    void init()
    {
    }
	
	public bool isSessionValid() {
		return true;
	}
	
    public void login()
    {
    }

    
    public bool userLikedUs()
    {
        return false;
    }

    public void graphRequest()
    {
        
    }


    private void completionHandler(string error, object result)
    {
        if (error != null)
            debugConsole.log(error);
        debugConsole.log(result.ToString());
    }


    #region Facebook Events

    void sessionOpenedEvent()
    {

    }

    void preLoginSucceededEvent()
    {
        debugConsole.log("Facebook Event: preLoginSucceededEvent");
    }

    void loginFailedEvent(string error)
    {
        debugConsole.log("Facebook Event: loginFailedEvent " + error);
    }
    
    void dialogCompletedWithUrlEvent(string url)
    {
        debugConsole.log("Facebook Event: dialogCompletedWithUrlEvent " + url);
    }
    
    void dialogFailedEvent(string error)
    {
        debugConsole.log("Facebook Event: dialogFailedEvent " + error);
    }

    void graphRequestCompletedEvent(object json)
    {
        debugConsole.log("Facebook Event: graphRequestCompletedEvent " + json);

    }
    
    void graphRequestFailedEvent(string error)
    {
        debugConsole.log("Facebook Event: graphRequestFailedEvent " + error);
    }
    
    void restRequestCompletedEvent(object json)
    {
        debugConsole.log("Facebook Event: restRequestCompletedEvent " + json);
    }
    
    void restRequestFailedEvent(string error)
    {
        debugConsole.log("Facebook Event: restRequestFailedEvent " + error);
    }
    
    void facebookComposerCompletedEvent(bool result)
    {
        debugConsole.log("Facebook Event: facebookComposerCompletedEvent " + result);
    }
    
    void reauthorizationSucceededEvent()
    {
        debugConsole.log("Facebook Event: reauthorizationSucceededEvent");
    }
    
    void reauthorizationFailedEvent(string error)
    {
        debugConsole.log("Facebook Event: reauthorizationFailedEvent " + error);
    }


    #endregion





}
