using System;
using System.Runtime.InteropServices;
using System.Text;

namespace ENET
{
	/// <summary>
	/// P/Invoke bindings to the native ENet library. Each extern follows the C prototype in the
	/// comment above it. Parameters and results declared size_t in C are bound as IntPtr so their
	/// width tracks the platform pointer size on both 32- and 64-bit builds. Hosts, peers, packets
	/// and events are opaque native pointers that managed code never frees directly. Hosts go back
	/// through enet_host_destroy. A received packet must be released with enet_packet_destroy once
	/// its data is copied. A packet handed to enet_peer_send belongs to ENet when the call returns
	/// 0. enet_host_service returns a positive value when it filled the event, 0 when none was
	/// pending, and a negative value on failure. A timeout of 0 makes it return without waiting.
	/// enet_address_set_host takes a raw pointer, so callers marshal ENetAddress themselves and
	/// free the block afterwards.
	/// </summary>
	public class ENetWrapper
	{
		/// <summary>
		/// Bare library name; the runtime adds the platform prefix and extension when it loads it.
		/// Every binding here shares this name, so renaming the native plugin means changing only
		/// this constant.
		/// </summary>
		public const string dll = "enet";

		//ENET_API int enet_address_get_host (const ENetAddress * address, char * hostName, size_t nameLength);
		[DllImport(dll, CharSet = CharSet.Ansi)]
		public static extern int enet_address_get_host (ref ENetAddress address, StringBuilder hostNameSb, uint nameLength);

		//ENET_API int enet_address_get_host_ip (const ENetAddress * address, char * hostName, size_t nameLength);
		[DllImport(dll, CharSet = CharSet.Ansi)]
		public static extern int enet_address_get_host_ip (ref ENetAddress address, StringBuilder hostNameSb, uint nameLength);

		//ENET_API int enet_address_set_host (ENetAddress * address, const char * hostName);
		[DllImport(dll, CharSet = CharSet.Ansi)]
		public static extern int enet_address_set_host (IntPtr address, string hostName);
		
		//ENET_API int enet_initialize (void);
		[DllImport(dll, CharSet = CharSet.Ansi)]
		public static extern int enet_initialize ();
		
		//ENET_API int enet_deinitialize (void);
		[DllImport(dll, CharSet = CharSet.Ansi)]
		public static extern int enet_deinitialize ();
		
		//ENET_API ENetVersion enet_linked_version (void);
		[DllImport(dll, CharSet = CharSet.Ansi)]
		public static extern uint enet_linked_version ();
		
		
		//ENET_API ENetPacket * enet_packet_create (const void *, size_t, enet_uint32);
		[DllImport(dll, CharSet = CharSet.Ansi)]
		public static extern IntPtr enet_packet_create (IntPtr data, IntPtr dataLength, uint flags);
		
		//ENET_API void enet_packet_destroy (ENetPacket *);
		[DllImport(dll, CharSet = CharSet.Ansi)]
		public static extern void enet_packet_destroy (IntPtr packet);
		
		//ENET_API int enet_packet_resize (ENetPacket *, size_t);
		[DllImport(dll, CharSet = CharSet.Ansi)]
		public static extern int enet_packet_resize (IntPtr packet, IntPtr dataLength);


		//ENET_API void enet_host_bandwidth_limit (ENetHost *, enet_uint32 incomingBandwidth, enet_uint32 outgoingBandwidth);
		[DllImport(dll, CharSet = CharSet.Ansi)]
		public static extern void enet_host_bandwidth_limit (IntPtr host, uint incomingBandwidth, uint outgoingBandwidth);
		
		//ENET_API void enet_host_repeat_config (ENetHost *, enet_uint16 peerReliableRepeatLossScale,     enet_uint16 peerReliableRepeatLossRate, enet_uint16 repeatChangeSentMin, enet_uint16 repeatChangeRefreshMin, enet_uint16 repeatLossIncreaseToleranceRec, enet_uint16 repeatLossDecreaseToleranceRec, enet_uint8 peerReliableRepeatDefault,  enet_uint8 peerReliableRepeatMax, enet_uint8 peerReliableRepeatMaxResend);
		[DllImport(dll, CharSet = CharSet.Ansi)]
		public static extern void enet_host_repeat_config (IntPtr host,
			/* Reliable Rapid Repeat Send : BEGIN */
			/* guaranteed repeat send; Loss scale / Loss rate */
			ushort peerReliableRepeatLossScale, ushort peerReliableRepeatLossRate,
			/* delta sent */
			ushort repeatChangeSentMin,
			/* time out for guaranteed repeat */
			ushort repeatChangeRefreshMin,
			/* dynamic adjustment of repeat */
			ushort repeatLossIncreaseToleranceRec, 
			ushort repeatLossDecreaseToleranceRec,
			/* number of send */
			byte peerReliableRepeatDefault, byte peerReliableRepeatMax, byte peerReliableRepeatMaxResend
			/* Reliable Rapid Repeat Send : END */
		);
		
		
		//ENET_API void enet_host_bandwidth_throttle (ENetHost *);
		[DllImport(dll, CharSet = CharSet.Ansi)]
		public static extern void enet_host_bandwidth_throttle (IntPtr host);
		
		
		//ENET_API void enet_host_broadcast (ENetHost *, enet_uint8, ENetPacket *);
		[DllImport(dll, CharSet = CharSet.Ansi)]
		public static extern void enet_host_broadcast (IntPtr host, byte channelID, IntPtr packet);
		
		
		//ENET_API void enet_host_channel_limit (ENetHost *, size_t);
		[DllImport(dll, CharSet = CharSet.Ansi)]
		public static extern void enet_host_channel_limit (IntPtr host, IntPtr channelLimit);

		//ENET_API int enet_host_check_events (ENetHost *, ENetEvent *);
		[DllImport(dll, CharSet = CharSet.Ansi)]
		public static extern int enet_host_check_events (IntPtr host, IntPtr ev);
		
		//ENET_API int enet_host_compress_with_range_coder (ENetHost * host, enet_bool * flags);
		[DllImport(dll, CharSet = CharSet.Ansi, EntryPoint = "enet_host_compress_with_range_coder")]
		private static extern int enet_host_compress_with_range_coder_native (IntPtr host, ref uint flags);

		public static int enet_host_compress_with_range_coder (IntPtr host, uint flags)
		{
			return enet_host_compress_with_range_coder_native (host, ref flags);
		}
		
		//ENET_API ENetHost * enet_host_create (const ENetAddress *, size_t peerCount, size_t channelLimit, enet_uint32 incomingBandwidth, enet_uint32 outgoingBandwidth);
		[DllImport(dll, CharSet = CharSet.Ansi)]
		public static extern IntPtr enet_host_create (IntPtr address, IntPtr peerCount, IntPtr channelLimit, uint incomingBandwidth, uint outgoingBandwidth);
		
		//ENET_API ENetPeer * enet_host_connect (ENetHost *, const ENetAddress *, size_t channelCount, enet_uint32 data);
		[DllImport(dll, CharSet = CharSet.Ansi)]
		public static extern IntPtr enet_host_connect (IntPtr host, IntPtr address, IntPtr channelCount, uint data);
		
		//ENET_API void enet_host_destroy (ENetHost *);
		[DllImport(dll, CharSet = CharSet.Ansi)]
		public static extern void enet_host_destroy (IntPtr host);
		
		//ENET_API void enet_host_flush (ENetHost *);
		[DllImport(dll, CharSet = CharSet.Ansi)]
		public static extern void enet_host_flush (IntPtr host);
		
		
		//ENET_API int enet_host_service (ENetHost *, ENetEvent *, enet_uint32 timeout);
		[DllImport(dll, CharSet = CharSet.Ansi)]
		public static extern int enet_host_service (IntPtr host, IntPtr ev, uint timeout);
		
		
		//ENET_API void enet_peer_disconnect (ENetPeer *, enet_uint32 data);
		[DllImport(dll, CharSet = CharSet.Ansi)]
		public static extern void enet_peer_disconnect (IntPtr peer, uint data);
		
		//ENET_API void enet_peer_disconnect_later (ENetPeer *, enet_uint32 data);
		[DllImport(dll, CharSet = CharSet.Ansi)]
		public static extern void enet_peer_disconnect_later (IntPtr peer, uint data);
		
		//ENET_API void enet_peer_disconnect_now (ENetPeer *, enet_uint32 data);
		[DllImport(dll, CharSet = CharSet.Ansi)]
		public static extern void enet_peer_disconnect_now (IntPtr peer, uint data);
		
		//ENET_API void enet_peer_ping (ENetPeer *);
		[DllImport(dll, CharSet = CharSet.Ansi)]
		public static extern void enet_peer_ping (IntPtr peer);
		
		//ENET_API void enet_peer_ping_interval (ENetPeer *, enet_uint32 pingInterval);
		[DllImport(dll, CharSet = CharSet.Ansi)]
		public static extern void enet_peer_ping_interval (IntPtr peer, uint pingInterval);
		
		//ENET_API ENetPacket * enet_peer_receive (ENetPeer *, enet_uint8 * channelID);
		[DllImport(dll, CharSet = CharSet.Ansi)]
		public static extern IntPtr enet_peer_receive (IntPtr peer, ref byte channelID);
		
		//ENET_API void enet_peer_reset (ENetPeer *);
		[DllImport(dll, CharSet = CharSet.Ansi)]
		public static extern void enet_peer_reset (IntPtr peer);
		
		//ENET_API int enet_peer_send (ENetPeer *, enet_uint8, ENetPacket *);
		[DllImport(dll, CharSet = CharSet.Ansi)]
		public static extern int enet_peer_send (IntPtr peer, byte channelID, IntPtr packet);
		
		//ENET_API void enet_peer_throttle_configure (ENetPeer *, enet_uint32 interval, enet_uint32 acceleration, enet_uint32 deceleration);
		[DllImport(dll, CharSet = CharSet.Ansi)]
		public static extern void enet_peer_throttle_configure (IntPtr peer, uint interval, uint acceleration, uint deceleration);
		
		//ENET_API void enet_peer_timeout (ENetPeer *, enet_uint32 timeoutLimit, enet_uint32 timeoutMinimum, enet_uint32 timeoutMaximum);
		[DllImport(dll, CharSet = CharSet.Ansi)]
		public static extern void enet_peer_timeout (IntPtr peer, uint timeoutLimit, uint timeoutMinimum, uint timeoutMaximum);
		
		//ENET_API size_t enet_struct_size (ENetStructType type);
		[DllImport(dll, CharSet = CharSet.Ansi)]
		public static extern int enet_struct_size (byte id);
	}
}
