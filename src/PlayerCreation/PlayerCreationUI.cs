/*
 * One player's setup row. SetPlayerIndex labels the row, picks a random default name and a
 * starting colour. Buttons then set the player type and colour. CreatePlayerAt builds a child
 * GameObject under the given parent with an AIPlayer or HumanPlayer, filled with the row's name,
 * colour and index.
 */
using UnityEngine;
using UnityEngine.UI;

namespace PlayerCreation {

	public class PlayerCreationUI : MonoBehaviour {

		public Text playerIndexText;

		public Transform colorOptionsParent;
		public Image playerColorImage;

		public InputField nameInputField;
		private string playerName {
			get {
				return nameInputField.text;
			}
		}

		private PlayerType playerType;
		private int playerIndex = -1;

		public void SetPlayerIndex(int playerIndex) {
			this.playerIndex = playerIndex;
			playerIndexText.text = "Player " + (playerIndex + 1).ToString();

			nameInputField.text = Player.defaultNames[Random.Range(0, Player.defaultNames.Length)];

			// The index wraps over the colour options: index 5 with 4 options takes child 1.
			playerColorImage.color = colorOptionsParent.GetChild(playerIndex % colorOptionsParent.childCount).GetComponent<Image>().color;
		}

		public void SetPlayerTypeHuman() {
			playerType = PlayerType.HUMAN;
		}

		public void SetPlayerTypeAI() {
			playerType = PlayerType.AI;
		}

		public void SetPlayerColorFrom(Image referenceImage) {
			playerColorImage.color = referenceImage.color;
		}

		public void CreatePlayerAt(Transform playerParent) {
			GameObject go = new GameObject("Player " + (playerIndex + 1).ToString());
			go.transform.parent = playerParent;
			Player p;
			// Any type other than AI gets a HumanPlayer.
			switch (playerType) {
				case PlayerType.AI:
					p = go.AddComponent<AIPlayer>();
					break;
				case PlayerType.HUMAN:
				default:
					p = go.AddComponent<HumanPlayer>();
					break;
			}
			p.name = playerName;
			p.color = playerColorImage.color;
			p.index = playerIndex;
		}
	}

}
