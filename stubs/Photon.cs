// Stand-in for Photon networking: there is no game server here, so the game plays offline.
public static class PhotonNetwork
{
    public static bool connected;
}
