using UnityEngine;

// tipo de carretera: la fuerza que empuja al coche se indexa por el tipo
public class RoadType : MonoBehaviour
{
	public enum Type
	{
		normal,
		boost,
		mud
	}

	public Type roadType;
	public float[] forces;
}
