/*
 * Player component that forwards position, jump height, jumping and character art to the
 * PlayerView on the same GameObject, and toggles the shield and magnet effects. It jumps on every
 * page flip reported by PageManager and reloads the current character's art from GameData at start
 * and at each new game.
 */
using UnityEngine;
using System.Collections;

public class PlayerControl : MonoBehaviour, IPlayerControl
{
    public GameObject barrierFx;
    public GameObject barrierOffFx;
    public GameObject magnetFx;

    public Vector3 Position
    {
        get { return this.View.Position; }
        set { this.View.Position = value; }
    }

    public void MoveToInstant(Vector3 pos)
    {
        this.View.MoveToInstant (pos);
    }

    public float JumpLoopHeight
    {
        get { return this.View.JumpLoopHeight; }
        set { this.View.JumpLoopHeight = value; }
    }

    public PlayerView View
    {
        // Looks the component up on every access, so a PlayerView must be on this GameObject.
        get { return GetComponent<PlayerView> (); }
    }

    void Start()
    {
        // Subscribes only if a PageManager exists when this component starts.
        if (PageManager.Instance != null)
        {
            PageManager.Instance.onPageFlipped += OnPageFlipped;
        }

        UpdateCharacterTexture ();
    }

    public void OnStartGame()
    {
        UpdateCharacterTexture ();

        // Hiding the shield at game start plays the off effect only if a shield was still showing.
        ShowShield (false);
        ShowMagnet (false);
    }

    /// <summary>
    /// Jumps on each flip, whether or not the page was passed.
    /// </summary>
    void OnPageFlipped(PageControl pc, bool passed)
    {
        this.View.Jump ();
    }
        
    public void UpdateCharacterTexture()
    {
        LoadResource (GameData.Instance.CurrentCharacter);
    }
        
    public void LoadResource(int resId)
    {
        this.View.LoadResource (resId);
    }

    public void ShowMagnet(bool v)
    {
        magnetFx.SetActive (v);
    }

    public void ShowShield(bool v)
    {
        // 방어막 없는데 있는 것처럼 작동하는 버그 해결차 필요함
        if (barrierFx.activeSelf != v)
        {
            // The off effect plays only on an on-to-off change, so repeated calls with false do
            // nothing.
            barrierFx.SetActive(v);
            if (!v)
            {
                StartCoroutine(BarrierOffRt());
            }
        }
    }

    IEnumerator BarrierOffRt()
    {
        barrierOffFx.SetActive(true);
        // WaitForSeconds uses scaled time, so the effect lasts longer when time is slowed, and the
        // coroutine stops if this GameObject is deactivated.
        yield return new WaitForSeconds(0.5f);
        barrierOffFx.SetActive(false);
    }
}
