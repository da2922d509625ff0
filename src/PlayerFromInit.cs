/*
 * Serializable player record; Prize starts at -1, and the list and the name start empty.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class PlayerFromInit
{
	public List<int> PlayerArr = new List<int>();

	public string Name = string.Empty;

	public int Prize = -1;
}
