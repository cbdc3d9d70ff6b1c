/*
 * Draws a dial's digit and recolours it green once solved, the same green WeightNumberView uses
 * for an exact weight.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Dorvimex.Game.Panels.BodyScale
{
	public class DialView : MonoBehaviour
	{
		[SerializeField] private Text _text;

		public void RenderNumber(int newValue)
		{
			_text.text = newValue.ToString();
		}

		public void ChangeToGreen()
		{
			_text.color = new Color(0.0784313753f, 0.800000072f, 0.501960814f);
		}
	}
}
