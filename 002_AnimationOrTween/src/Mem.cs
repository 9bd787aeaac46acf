/*
 * Sets every element of an array to zero in place, one overload per element type; nothing is
 * allocated.
 */
using UnityEngine;

public class Mem
{
	public static void ZeroMemory(char[] Arry)
	{
		for(int i = 0 ; i < Arry.Length ; i ++)
			Arry[i] = '\0';

	}
	
	public static void ZeroMemory(int[] Arry)
	{
		for(int i = 0 ; i < Arry.Length ; i ++)
			Arry[i] = 0;
	}

	public static void ZeroMemory(uint[] Arry)
	{
		for(int i = 0 ; i < Arry.Length ; i ++)
			Arry[i] = 0;
	}
	
	public static void ZeroMemory(float[] Arry)
	{
		for(int i = 0 ; i < Arry.Length ; i ++)
			Arry[i] = 0.0f;
	}

	public static void ZeroMemory(byte[] Arry)
	{
		for(int i = 0 ; i < Arry.Length ; i ++)
			Arry[i] = 0;
	}	
}
