/*
 * JsonUtility target for the remote ads data; only AdsCount is read.
 */
using System;

[Serializable]
public class RemoteConfig
{
	public int AdsCount;
}
