namespace ENET
{
	/// <summary>
	/// The kind of event enet_host_service reports; the values are those of the native enum.
	/// </summary>
	public enum ENetEventType
	{
		ENET_EVENT_TYPE_NONE = 0,
		ENET_EVENT_TYPE_CONNECT = 1,
		ENET_EVENT_TYPE_DISCONNECT = 2,
		ENET_EVENT_TYPE_RECEIVE = 3
	}
}
