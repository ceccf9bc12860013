using UnityEngine;

/// <summary>
/// A trailer that a car can hitch; while hitched it moves with the car.
/// </summary>
public class Trailer : MonoBehaviour
{
	public delegate void ConnectionDelegate(Trailer trailer, bool connected);
	public event ConnectionDelegate onConnectionStateChanged;

	public TrailerConnection Connection { get; private set; }

	void Awake()
	{
		Connection = new TrailerConnection(this);
	}

	public class TrailerConnection
	{
		readonly Trailer trailer;

		public bool Connected { get; private set; }

		public TrailerConnection(Trailer trailer)
		{
			this.trailer = trailer;
		}

		public void Connect(Transform car)
		{
			trailer.transform.SetParent(car);
			SetConnected(true);
		}

		/// <summary> Unhitches the trailer and puts it under the given parent. </summary>
		public void Disconnect(Transform parent)
		{
			trailer.transform.SetParent(parent);
			SetConnected(false);
		}

		void SetConnected(bool connected)
		{
			Connected = connected;
			if (trailer.onConnectionStateChanged != null)
				trailer.onConnectionStateChanged(trailer, connected);
		}
	}
}
