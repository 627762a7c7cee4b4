/*
 * Caches sprites by name, loading the prefab at Resources "Sprite/<name>" and taking the sprite
 * from its SpriteRenderer; InitLogout empties the cache.
 */
using UnityEngine;
using System.Collections.Generic;

public class MgrSprite : BaseMgrSingleton<MgrSprite>
{

    /// <summary>
    /// 在退出时调用，用于 清空容器
    /// </summary>
	public void InitLogout()
    {
        list.Clear();
    }

    private Dictionary<string, Sprite> list = new Dictionary<string, Sprite>();
    /// <summary>
    /// 通过Sprite名称，获得Sprite
    /// </summary>
    /// <param name="spriteName"> </param>
    /// <returns></returns>
    public Sprite GetSprite(string spriteName)
    {
        // 如果存在，则直接返回 Sprite
        if (list.ContainsKey(spriteName))
        {
            return list[spriteName];
        }

        GameObject go = Resources.Load<GameObject>("Sprite/" + spriteName);

        if (go != null)
        {
            SpriteRenderer spriteRenderer = go.GetComponent<SpriteRenderer>();
            // A prefab without a SpriteRenderer, or with one that holds no sprite, is treated like
            // a missing sprite.
            Sprite sprite = spriteRenderer != null ? spriteRenderer.sprite : null;

            if (sprite == null)
            {
                DebugGame.LogWarning("Sprite/" + spriteName + " 没有SpriteRenderer控件  ", DebugColor.Null);
                return null;
            }

            // Only successful loads are cached, so a missing prefab or sprite is searched for
            // again on every call and logs a warning each time.
            list.Add(spriteName, sprite);
            return sprite;
        }

        DebugGame.LogWarning("Sprite/" + spriteName + " 没有obj预制  ", DebugColor.Null);
        return null;

    }
}
