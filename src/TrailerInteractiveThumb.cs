using UnityEngine;

/// <summary>
/// The trailer's hitch marker: tapping it hitches the trailer to the current car, or unhitches it.
/// </summary>
public class TrailerInteractiveThumb : InteractiveThumb
{
	public void OnPressed()
	{
		Trailer trailer = GetComponentInParent<Trailer>();

		if (trailer.Connection.Connected)
			trailer.Connection.Disconnect(null);
		else
			trailer.Connection.Connect(FindObjectOfType<GameController>().CurrentCar.controller.transform);
	}
}
