/*
 * Pairs a name with a Texture2D; the constructor sets both.
 */
using UnityEngine;

public class MessageData
{
	public string name;
	public Texture2D texture;
	
	public MessageData(string name, Texture2D texture)
	{
		this.name = name;
		this.texture = texture;
	}
}
