/*
 * Drives a world-space health bar and experience bar by resizing two SpriteRenderers from a
 * fraction. Init must run before either setter, because it records each sprite's full size and
 * start position and empties the experience bar. SetHealth and SetExp then scale from those stored
 * values.
 */
using UnityEngine;

public class PlayerUIMono : BaseMono
{
    public Transform player3DUI_Transform;
    public TextMesh playerNameText;
    public TextMesh playerStateText;
    public TextMesh playerLevelText;
    public SpriteRenderer playerHealthSprite;
    public SpriteRenderer playerExpSprite;
    private Vector3 playerHealthSpriteStartPos_V3;
    private Vector3 playerExpSpriteStartPos_V3;
    private float playerHealthSpriteMaxWidth_F;
    private float playerExpSpriteMaxWidth_F;

    public void Init()
    {
        playerHealthSpriteMaxWidth_F = playerHealthSprite.size.x;
        // The experience bar's full extent is read from size.y, so this field holds a height and
        // the bar fills vertically.
        playerExpSpriteMaxWidth_F = playerExpSprite.size.y;
        playerExpSprite.size = new Vector2(playerExpSprite.size.x, 0f);
        playerHealthSpriteStartPos_V3 = playerHealthSprite.transform.localPosition;
        playerExpSpriteStartPos_V3 = playerExpSprite.transform.localPosition;
    }

    public void SetHealth(float rate)
    {
        playerHealthSprite.size = new Vector2(playerHealthSpriteMaxWidth_F * rate, playerHealthSprite.size.y);
        // The bar is shifted by half of the width it lost, which keeps its left edge in place:
        // with a full width of 2 and a rate of 0.5, the width becomes 1 and the offset is -0.5.
        playerHealthSprite.transform.localPosition = playerHealthSpriteStartPos_V3 + new Vector3(playerHealthSpriteMaxWidth_F * 0.5f * (rate - 1f), 0f, 0f);
    }

    public void SetExp(float rate)
    {
        playerExpSprite.size = new Vector2(playerExpSprite.size.x, playerExpSpriteMaxWidth_F * rate);
        // The offset is zero, so the bar stays at its recorded start position while only its
        // height changes.
        playerExpSprite.transform.localPosition = playerExpSpriteStartPos_V3 + new Vector3(0f, 0f, 0f);
    }
}
