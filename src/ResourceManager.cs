/*
 * Loads prefabs and textures from Resources folders by name. The three GameObject getters clone a
 * prefab from a fixed folder. The texture getters first look up a file name by id in
 * ClientTableDataManager, then load that file. It is a lazily created singleton with no other
 * state.
 */
using UnityEngine;

public class ResourceManager
{
	static private ResourceManager mInstance;
	static public ResourceManager Instance
	{
		get
		{
			if(null == mInstance)
			{
				mInstance = new ResourceManager();
			}
			return mInstance;
		}
	}

	/// <summary>
	/// The name is appended to the folder path as given. Load returns null when nothing matches,
	/// and Instantiate does not accept null, so the prefab must exist.
	/// </summary>
	public GameObject GetPlayerInstanceByName(string _objName)
	{
		Object obj = 	Resources.Load("character/player/"+_objName, typeof(GameObject));
		return Object.Instantiate(obj) as GameObject;
	}

	public GameObject GetPlayerSkiByName(string _objName)
	{
		Object obj = Resources.Load("character/ski/"+_objName, typeof(GameObject));
		return Object.Instantiate(obj) as GameObject;
	}

	public GameObject GetUIInstanceByName(string _objName)
	{
		Object obj = 	Resources.Load("character/UI/"+_objName, typeof(GameObject));
		return Object.Instantiate(obj) as GameObject;
	}

	/// <summary>
	/// A missing texture only logs an error and still returns null, so callers must check the
	/// result; the other texture getters behave the same way.
	/// </summary>
	public Texture GetSkiTextureById(int mEquipId)
	{
		TableEquiplnfo.EquipInfo _SkiInfo = ClientTableDataManager.Instance.GetEquipInfo(mEquipId);
		Texture tmpTexture = Resources.Load("character/skiMap/"+_SkiInfo.mTextureName, typeof(Texture))as Texture;
		if(null == tmpTexture)
		{
			Debug.LogError("-skiTexture null!!---");
		}
        return tmpTexture;
	}

	public Texture GetSkinTextureById(int playerId ,int mSkinId)
	{
		TablePlayerSkinlnfo.SkinInfo _SkinInfo = ClientTableDataManager.Instance.GetSkinInfo(playerId, mSkinId);
		Texture tmpTexture = Resources.Load("character/playerMap/"+_SkinInfo.mSkinTex, typeof(Texture))as Texture;
		if(null == tmpTexture)
		{
			Debug.LogError("-playerTexture null!!---");
		}
		return tmpTexture;
	}

	public Texture GetPlayerIcon(string _textureName)
	{
		Texture tmpTexture = Resources.Load("icon/character/"+_textureName, typeof(Texture))as Texture;
		if(null == tmpTexture)
		{
			Debug.LogError("-icon null!!---");
		}
		return tmpTexture;
	}

}
