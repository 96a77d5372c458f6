/*
 * Client platform codes: IOS takes 2 implicitly after Android = 1, and OTHER is fixed at 99.
 */
using UnityEngine;
using System.Net.Sockets;
using ProtoBuf;
using PVPEvent;
using PVPSdk.PVP.Handler;
using PVPSdk.Leaderboards;

namespace PVPSdk.PVP
{
    enum DeviceType
    {
        Android = 1,
        IOS,
        OTHER = 99,
    }
}
