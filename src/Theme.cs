/*
 * Holds each theme's assets, plus a Themes registry whose static instance points to the last
 * Themes component that awoke.
 */
using UnityEngine;

[System.Serializable]
public class Theme
{
	public string name;
	public GameObject[] balls;
	public Texture boardTexture;
	public Texture2D topBackgroundGUI;
	public Texture2D bottomBackgroundGUI;
	
	public GameObject GetRandomBall()
	{
		return balls[Random.Range(0, balls.Length)];
	}
}
public class Themes : MonoBehaviour
{
	public static Themes instance;
	public Theme[] themes;
	
	private void Awake()
	{
		instance = this;
	}
}
