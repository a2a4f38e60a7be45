/*
 * Builds the shared audio prefab once and exposes its AudioManager, the TextureManager on the same
 * object and a platform NativeProxy; each construction replaces the static instance.
 */
using UnityEngine;

//声音管理类
public class AudioTools {

	private AudioManager audio;

	private TextureManager texture;

	private NativeProxy proxy;

	public static AudioTools instance;


	public AudioTools()
	{
		audio = ResourceLoader.CreateCommonObj("AudioPrefab", null).GetComponent<AudioManager>();

		texture = audio.GetComponent<TextureManager>();

		proxy = NativeProxy.LoadPlatformProxy( audio.gameObject );

		instance = this;
	}
	public AudioManager GetAudioManager()
	{
		return audio;
	}

	public TextureManager GetTextureManager()
	{
		return texture;
	}

	public NativeProxy GetNativeProxy()
	{
		return proxy;
	}
}
