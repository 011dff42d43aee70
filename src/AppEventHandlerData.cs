using UnityEngine;

[CreateAssetMenu(fileName = "AppEventHandlerData", menuName = "Template/AppEventHandlerData", order = 1)] //Create asset context menu
public class AppEventHandlerData : ScriptableObject
{
	// ids de los productos de la tienda
	public string StackOfCoinsId = string.Empty;
	public string PileOfCoinsId = string.Empty;
	public string VaultOfCoinsId = string.Empty;
	public string DoubleCoinsId = string.Empty;
	public string SecondCarId = string.Empty;
	public string ThirdCarId = string.Empty;
	public string FourthCarId = string.Empty;
	public string UnLockAllId = string.Empty;

	private static AppEventHandlerData instance = null;

	/// <summary>
	/// Instances come from the asset through Resources.Load.
	/// </summary>
	private AppEventHandlerData(){}

	// se carga del asset "AppEventHandlerData" de Resources
	public static AppEventHandlerData Instance
	{
		get
		{
			if (instance == null)
			{
				// A missing asset leaves instance null, so every access loads again and callers
				// get null.
				instance = Resources.Load("AppEventHandlerData") as AppEventHandlerData;
			}

			return instance;
		}
	}
}
