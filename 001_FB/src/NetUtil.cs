/*
 * Packs three 32-bit little-endian values (on/off, keepalive time, interval, both in milliseconds)
 * into a 12-byte buffer for the socket's KeepAliveValues control.
 */
using UnityEngine;
using System.Net.Sockets;

	public class NetUtil
	{
		public static void SetKeepAlive(Socket NetSocket,ulong keepalive_time,ulong keepalive_interval)
		{
			var InValue=4;
			byte[] InValue_Byte=new byte[3*InValue];
			ulong[] K = new ulong[3];
			int i;
			int position=8;
			// A zero time or interval switches keepalive off.
			if(keepalive_time==0||keepalive_interval==0)
			{
				K[0]=0;
			}
			else
			{
				K[0]=1;
			}
			K[1]=keepalive_time;
			K[2]=keepalive_interval;
			for(i=0;i<K.Length;i++)
			{
				// Keeps the low 32 bits of each value, lowest byte first; e.g. time 5000 (0x1388)
				// becomes 88 13 00 00.
				InValue_Byte[i*InValue+3]=(byte)((K[i]>>(InValue-1)*position)&0xff);
				InValue_Byte[i*InValue+2]=(byte)((K[i]>>(InValue-2)*position)&0xff);
				InValue_Byte[i*InValue+1]=(byte)((K[i]>>(InValue-3)*position)&0xff);
				InValue_Byte[i*InValue+0]=(byte)((K[i]>>(InValue-4)*position)&0xff);
			}
			NetSocket.IOControl(IOControlCode.KeepAliveValues,InValue_Byte,null);
		}
	}
