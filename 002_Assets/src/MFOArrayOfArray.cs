/*
 * An asset that wraps each int array in a serializable class, so arrays of arrays can be stored.
 */
using UnityEngine;

public class MFOArrayOfArray : ScriptableObject
{
	[System.Serializable]
	public class MFOArray
	{
		public int[] array;
	}
    public MFOArray[] array;

}
