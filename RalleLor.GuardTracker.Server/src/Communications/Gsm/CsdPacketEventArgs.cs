/*
 * Immutable event data for one CSD packet: the unit it came from, its raw text, the connection
 * direction, and the parsers and point collector a handler uses to process it.
 */
using System;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Server.Bll;
using RalleLor.GuardTracker.Server.Parsing;

namespace RalleLor.GuardTracker.Server.Communications.Gsm
{
	internal class CsdPacketEventArgs : EventArgs
	{
		private readonly ObjectId unitId;
		private readonly string packet;
		private readonly Direction connectionDirection;
		/// <summary>
		/// The array reference is handed out as is by Parsers, so handlers see the same array the
		/// raiser passed in.
		/// </summary>
		private readonly CsdParser[] parsers;
		private readonly GeoPointCollector geoPointCollector;

		public CsdPacketEventArgs(ObjectId unitId, string packet, Direction connectionDirection, CsdParser[] parsers, GeoPointCollector geoPointCollector)
		{
			this.unitId = unitId;
			this.packet = packet;
			this.connectionDirection = connectionDirection;
			this.parsers = parsers;
			this.geoPointCollector = geoPointCollector;
		}

		public ObjectId UnitId
		{
			get { return unitId; }
		}

		public string Packet
		{
			get { return packet; }
		}

		public Direction ConnectionDirection
		{
			get { return connectionDirection; }
		}

		public CsdParser[] Parsers
		{
			get { return parsers; }
		}

		public GeoPointCollector GeoPointCollector
		{
			get { return geoPointCollector; }
		}
	}
}
