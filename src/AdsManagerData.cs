/*
 * Stores per-platform ad unit ids in a Unity asset that is loaded once from Resources under the
 * name AdsManagerData and cached statically. Both read-only properties return the Android fields
 * on every platform.
 */
using UnityEngine;

[ExecuteInEditMode] //Use this to automatically check for init strings
[CreateAssetMenu(fileName = "AdsManagerData", menuName = "Template/AdsManagerData", order = 1)] //Create asset context menu
public class AdsManagerData : ScriptableObject    
{
	//iOS adID's
	public string iOS_admobPremiumAdUnit = string.Empty;
	public string iOS_revmobId = string.Empty;

	//Android adID's
	public string android_admobPremiumAdUnit = string.Empty;
	public string android_revmobId = string.Empty;
	
	private static AdsManagerData instance = null;
	
	private AdsManagerData(){}

    public string AdmobPremiumAdUnit
    {
        get
        {
            return android_admobPremiumAdUnit;
        }
    }
    
    public string RevmobId
    {
        get
        {
            return android_revmobId;
        }
    }
    
    public static AdsManagerData Instance
    {
		get
        {
			// If no asset of that name exists, the cast yields null, nothing is cached, and each
			// later access retries the load.
			if (instance == null)
            {
				instance = Resources.Load("AdsManagerData") as AdsManagerData;
			}
			
			return instance;
		}
	}
}
