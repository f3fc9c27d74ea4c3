/*
 * Shows one player's name, type icon, colour and resources in a panel that switches between a
 * closed and an open child, sized through its LayoutElement's minimum height. Open or Close with a
 * duration starts a Timer, and Update eases the height along openingClosingCurve, ending with the
 * instant Open or Close. SetFrom links the player and this UI both ways, and Update refreshes the
 * displayed info every frame while a player is set.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class PlayerUI : MonoBehaviour {
    

    [Header("References")]
    public GameObject		closed;
    public GameObject		open;
    public RectTransform	content;
    public Image[]			userTypeImages;
    public Image[]			userColorImages;
    public ResourcePanel[]	resourcePanels;
	public Text				playerNameText_Closed;
	public Text				playerNameText_Open;

    [Header("Animation")]
    public AnimationCurve openingClosingCurve;
    /// <summary>
    /// Starting either animation clears the other timer, so at most one of them runs.
    /// </summary>
    private Timer? openTimer;
    private Timer? closeTimer;

	[Header("Layout")]
	public float closedHeight	= 100f;
	public float openedHeight	= 400f;
    /// <summary>
    /// Holds the height when the latest animation began, so an interrupted animation continues from
    /// where it stopped.
    /// </summary>
    private float startingHeight;

    private LayoutElement _layoutElement;
    public LayoutElement layoutElement {get {
        if(_layoutElement == null) {
            _layoutElement = GetComponent<LayoutElement>();
        }
        return _layoutElement;
    }}

	public float 			height { get { return layoutElement.minHeight; } set { layoutElement.minHeight = value; } }
	private PlayerAssets 	_playerAssets;
	public PlayerAssets 	playerAssets { get {
		if (_playerAssets == null) {
			_playerAssets	= Hierarchy.GetComponentWithTag<PlayerAssets>();
		}
		return _playerAssets;
	}}

    private Player player;
    

    public void SetFrom(Player player) {
        this.player = player;
        this.player.ui = this;
        UpdatePlayerInfo();
    }

    public void UpdatePlayerInfo() {
        playerNameText_Closed.text = player.name;
		playerNameText_Open.text = player.name;
        foreach (Image image in userTypeImages) {
            // Players that are neither HumanPlayer nor AIPlayer leave the sprite unchanged.
            if (player is HumanPlayer) {
                image.sprite 		= playerAssets.userHumanSprite;
            }
            else if (player is AIPlayer) {
                image.sprite 		= playerAssets.userAISprite;
            }
        }
        foreach (Image image in userColorImages) {
            image.color 		= player.color;
        }

        foreach (ResourcePanel panel in resourcePanels) {
            panel.SetFrom(player.resources);
        }
    }

    [ContextMenu("Open")]
    public void Open() {
        closed.SetActive(false);
        open.SetActive(true);
		height = openedHeight;
    }

    /// <summary>
    /// Unlike Close(float), this keeps the closed child showing until the timer finishes and the
    /// instant Open swaps the children.
    /// </summary>
    public void Open(float duration) {
        closeTimer = null;
        openTimer = new Timer(duration);
        startingHeight = height;
    }

    [ContextMenu("Close")]
    public void Close() {
        closed.SetActive(true);
        open.SetActive(false);
		height = closedHeight;
    }

    public void Close(float duration) {
        closed.SetActive(true);
        open.SetActive(false);

        openTimer = null;
        closeTimer = new Timer(duration);
        startingHeight = height;
    }

    public RectTransform[] GetAllContent(string contentName) {
        List<RectTransform> outList = new List<RectTransform>();
        foreach (RectTransform child in content) {
            if (child.name == contentName) {
                outList.Add(child);
            }
        }
        return outList.ToArray();
    }

    protected void Update() {
        if (openTimer != null) {
            float goalHeight    = openedHeight;
            float newHeight     = Mathf.Lerp(startingHeight, goalHeight, openingClosingCurve.Evaluate(openTimer.Value.progress));
            height = newHeight;
			
            // Once the timer tests false, the instant Open ends the animation exactly at
            // openedHeight with the open child shown.
            if (!openTimer.Value) {
                openTimer = null;
                Open();
            }
        }
        if (closeTimer != null) {
            float goalHeight    = closedHeight;
            // Evaluates the curve mirrored, 1 - curve(1 - p), so closing reverses the opening
            // motion; at progress 0 the factor is 0 whenever the curve ends at 1.
            float newHeight     = Mathf.Lerp(startingHeight, goalHeight, 1 - openingClosingCurve.Evaluate(1 - closeTimer.Value.progress));
            height = newHeight;
            if (!closeTimer.Value) {
                closeTimer = null;
                Close();
            }
        }

        if (player != null) {
            UpdatePlayerInfo();
        }
    }
}
