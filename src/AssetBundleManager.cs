/*
 * Downloads asset bundles through Unity's cache in coroutines and keeps each loaded bundle in a
 * pool keyed by its path, from which callers take bundles or assets. Both request coroutines wait
 * for the cache and skip paths already pooled. They poll the download each frame to report
 * progress, then end by raising downloadComplete or downloadFailed. The public isStop flag is
 * shared by both and cancels whichever one is running. unloadPool releases every pooled bundle and
 * empties the pool.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AssetBundleManager : Ray_Singleton<AssetBundleManager> {

	public OnDownLoadProgress downloadProgress {get; set;}
	public OnLoadProgress loadProgress {get; set;}
	public OnDownLoadNotification downloadComplete {get; set;}
	public OnDownLoadNotification downloadFailed {get; set;}
	

	/// <summary>
	/// This is checked only after each frame's yield while a download runs. Each request resets it
	/// to false when it starts, so it must be set after the coroutine has begun.
	/// </summary>
	public bool isStop;

	Dictionary<string, AssetBundle> assetPool = new Dictionary<string, AssetBundle>();

	public IEnumerator assetBundleRequest(string path, int version){
		while (!Caching.ready)
			yield return null;

		isStop = false;

		// An already pooled path ends the coroutine at once, without raising downloadComplete.
		if (assetPool.ContainsKey(path))
			yield break;

		using(WWW asset = WWW.LoadFromCacheOrDownload(path, version)) { 

			while (!asset.isDone) {

				float percent = asset.progress;
				
				if(percent > 0 && downloadProgress != null)
					downloadProgress(percent, 1, 1);
				
				yield return null;

				if(isStop){
					if(downloadFailed != null)
						downloadFailed();
					yield break;
				}
			}

			yield return asset;
			
			if (asset.error != null) {
				Debug.Log("error: " + asset.error);
				
				if(downloadFailed != null)
					downloadFailed();
				yield break;
			}

			
			assetPool.Add(path, asset.assetBundle);

		}
		
		
		if(downloadComplete != null)
			downloadComplete();
	}
	public IEnumerator assetBundleRequestArray(string[] path, int version){
		while (!Caching.ready)
			yield return null;
		
		isStop = false;

		for (int i=0;i<path.Length;i++){
			

			if (assetPool.ContainsKey(path[i]))
				continue;

			using(WWW asset = WWW.LoadFromCacheOrDownload(path[i], version)) { 

				float percent = 0;
				
				while (!asset.isDone) {
					
					percent = asset.progress;
					
					if(percent > 0 && downloadProgress != null)
						downloadProgress(percent, (i+1), path.Length);

					yield return null;

					if(isStop){
						if(downloadFailed != null)
							downloadFailed();
						yield break;
					}
				}

				yield return asset;
				
				if (asset.error != null) {
					Debug.Log("error: " + asset.error);
					
					if(downloadFailed != null)
						downloadFailed();
					yield break;
				}

			
				assetPool.Add(path[i], asset.assetBundle);

				// This passes the last progress polled before isDone. A bundle that finished
				// before the first poll reports 0.
				if(loadProgress != null)
					loadProgress(percent, (i+1), path.Length);
			}
		}
		
		
		if(downloadComplete != null)
			downloadComplete();
	}

	public AssetBundle getAssetBundle(string path){
		if (assetPool.ContainsKey(path))
			return assetPool[path];
		return null;
	}

	public Object getObject(string name, System.Type type){
		
		// Bundles are searched in the dictionary's enumeration order, and the first asset that
		// matches is returned. The result is null when no bundle has it.
		foreach(KeyValuePair<string, AssetBundle> item in assetPool){
			AssetBundle asset = item.Value;
			
			Object t = asset.LoadAsset(name, type);
			
			if(t != null)
				return t;
		}
		
		return null;
	}
	public void unloadPool(){

		foreach(KeyValuePair<string, AssetBundle> item in assetPool){

			AssetBundle asset = item.Value;
			// Passing false unloads the bundle data but leaves assets already loaded from it in
			// memory.
			asset.Unload(false);
		}

		assetPool.Clear();
	}

	public delegate void OnDownLoadNotification();
	public delegate void OnDownLoadProgress(float f, int index, int totalSize);
	public delegate void OnLoadProgress(float f, int index, int totalSize);
}
