using UnityEngine;

public class ShopBehaviour : MonoBehaviour
{
	public GUIGroup screen;

	/// <summary> Shows the shop screen, for example when the player cannot pay. </summary>
	public static void Show()
	{
		ShopBehaviour shop = FindObjectOfType<ShopBehaviour>();
		if (shop) shop.screen.Show();
	}
}
