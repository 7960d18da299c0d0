/*
 * Visuals for one wheel slot: a texture, a sprite and a label. Setting a null image hides that
 * image, and SetColor tints both images, which is how slots that did not win are darkened.
 */
using UnityEngine;
using UnityEngine.UI;

public class GachaItemUI : MonoBehaviour
{
    public RawImage texImage;
    public Image spriteImage;
    public Text text;

    public void SetTexture(Texture tex)
    {
        texImage.texture = tex;
		texImage.color = Color.white;
        texImage.enabled = tex != null;
    }

    public void SetSprite(Sprite s)
    {
        spriteImage.sprite = s;
        spriteImage.color = Color.white;
        spriteImage.enabled = s != null;
    }

    public void SetColor(Color c)
    {
        texImage.color = c;
        spriteImage.color = c;
    }


    public void SetText(string s)
    {
        text.text = s;
    }
}
