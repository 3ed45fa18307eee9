using System;

/// <summary>
/// One entry of the radio's song list: the id its stream is asked for by, and its name.
/// </summary>
[Serializable]
public class Song {
	public string id;
	public string name;
}
