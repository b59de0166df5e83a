using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// Keeps the downloaded Facebook profile pictures by their address, so each is fetched once.
/// </summary>
public class FBFaceManager
{
    private static FBFaceManager s_instance;
    public static FBFaceManager instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = new FBFaceManager();
            }
            return s_instance;
        }
    }

    private Dictionary<string, Texture2D> mFaceDic = new Dictionary<string, Texture2D>();

    /// <summary>
    /// True when the picture at _url is not cached yet and must be downloaded.
    /// </summary>
    public bool DownloadFace(string _url)
    {
        return !mFaceDic.ContainsKey(_url);
    }

    public void CacheTheImage(string _url, Texture2D _texture)
    {
        mFaceDic[_url] = _texture;
    }

    /// <summary>
    /// Shows the cached picture of _url on _image; an address not cached leaves the image as it is.
    /// </summary>
    public void UpdateFBIcon(RawImage _image, string _url)
    {
        Texture2D _texture;
        if (mFaceDic.TryGetValue(_url, out _texture))
        {
            _image.texture = _texture;
        }
    }
}
