/*
 * The callback signature that hands over loaded asset bundles, keyed by string, together with an
 * ErrorCode.
 */
using System.Collections.Generic;
using UnityEngine;

public delegate void AssetBundleLoadComplete(Dictionary<string, AssetBundle> assetBundles, ErrorCode errorCode);
