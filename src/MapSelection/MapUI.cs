/*
 * Card for one map in the selection list. SetFromMap stores the map and shows its name, player
 * count, resource availability and image. Select passes the stored map to the map selection
 * interaction, which completes that step of the game flow.
 */
using UnityEngine;
using UnityEngine.UI;

namespace MapSelection {

	public class MapUI : MonoBehaviour, IScrollRectSelectable {

		private GameFlow _gameFlow;
		public GameFlow gameFlow {
			get {
				if (_gameFlow == null) {
					_gameFlow = Hierarchy.GetComponentWithTag<GameFlow>();
				}
				return _gameFlow;
			}
		}

		private Map map;

		public Text nameText;
		public Text numberOfPlayersText;
		public Text resourceAvailabilityText;

		public Image mapImage;

		public void SetFromMap(Map _map) {
			map = _map;
			nameText.text = map.name;
			numberOfPlayersText.text = map.numberOfPlayers.ToString();
			resourceAvailabilityText.text = map.resourceAvailability.ToString();

			mapImage.sprite = map.sprite;
		}

		public void Select() {
			gameFlow.mapSelectionInteraction.Select(map);
		}
	}

}
