/*
 * Periodically queues a configured set of remote commands for each unit whose autopoll period has
 * run out. Each pass reads the autopoll config once and skips blocked units, units with autopoll
 * turned off, and units polled within the period. For every remaining unit it copies each pattern
 * command that the unit's device supports and that is not already queued for it. After queueing,
 * it sets the unit's autopoll time to now, which restarts that unit's period.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using System.Threading.Tasks;
using RalleLor.GuardTracker.Common.Commands.Remote;
using RalleLor.GuardTracker.Common.Config;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.WorkerServices;
using RalleLor.GuardTracker.Common.Utils;
using NLog;

namespace RalleLor.GuardTracker.Server.Units
{
    [SuppressMessage( "ReSharper", "UseCollectionExpression" )]
    internal class AutopollManager : TimeoutWorkerService
    {
        protected override Logger Logger => _logger;

        public override WorkerServiceKind Kind => WorkerServiceKind.AutopollManager;

        protected override Boolean Looped => true;

        protected override TimeSpan DelaySpan => TimeSpan.FromSeconds( 5.0d );

        public AutopollManager( AutopollManagerServices autopollManagerServices ) : base( autopollManagerServices.FaultLogger )
        {
            Logger.Trace( String.Empty );
            _svcs = autopollManagerServices;
        }

        protected override Task DoTimeoutIterationAsync( Boolean actionForced, CancellationToken ct )
        {
            Logger.Trace( String.Empty );
            return DoWork( ct );
        }

        protected override Boolean AreConditionsMet( Boolean actionForced )
        {
            // A forced run ignores the global AutopollEnabled switch, but DoWork still checks each
            // unit's own flags and period.
            if( actionForced )
                return true;

            AutopollConfig autopollConfig = _svcs.ServerConfigProvider.GetServerConfig().AutopollConfig;
            return autopollConfig.AutopollEnabled;
        }

        private async Task DoWork(CancellationToken ct)
        {
            Logger.Trace( String.Empty );
            AutopollConfig config = _svcs.ServerConfigProvider.GetServerConfig().AutopollConfig;
            foreach( UnitData unitData in _svcs.UnitDataManager.UnitDataItems )
            {
                // Cancellation is checked before each unit, so a stop request takes effect between
                // units.
                ct.ThrowIfCancellationRequested();
                if( unitData.Blocked || !unitData.AutopollEnabled ) continue;
                if( !IsAutopollTimeoutExpired( unitData.AutopollTime, config.AutopollPeriod ) ) continue;

                RemoteCommand[] commands = CreateAutopollCommands( unitData, config );
                // Null means no pattern commands are configured, and empty means every pattern was
                // already queued or unsupported. In both cases the autopoll time stays unchanged,
                // so the unit is checked again on the next pass.
                if( MiscUtils.IsArrayNullOrEmpty( commands ) ) continue;

                _svcs.RemoteCommandManager.EnqueueCommands( commands, false );
                // The time is stamped only after the commands are queued. It uses local time, the
                // same clock IsAutopollTimeoutExpired compares against.
                await _svcs.UnitManager.SetAutopollTime( unitData.UnitId, DateTime.Now );
            }
        }

        private RemoteCommand[] CreateAutopollCommands( UnitData unitData, AutopollConfig config )
        {
            if( MiscUtils.IsArrayNullOrEmpty( config.PatternCommands ) )
                return null;

            List<RemoteCommand> commandList = new List<RemoteCommand>();
            foreach( RemoteCommand commandTemplate in config.PatternCommands )
            {
                // Skipping templates already queued for this unit keeps repeated passes from
                // stacking duplicate commands.
                if( _svcs.RemoteCommandManager.IsSameCommandQueued( unitData.UnitId, commandTemplate ) )
                    continue;

                if( !unitData.DeviceFeatures.IsRemoteCommandSupported( commandTemplate.Type, commandTemplate.DeliveryTransport ) )
                    continue;

                // The unit id is set on a clone rather than on the template held in the config.
                RemoteCommand command = commandTemplate.Clone();
                command.UnitId = unitData.UnitId;
                commandList.Add( command );
            }

            return commandList.ToArray();
        }

        /// <summary>
        /// Example: last poll at 10:00:00 with a 15-minute period gives false at 10:14:59 and true
        /// at 10:15:00. An autopoll time far in the past makes the unit due at once, and a future
        /// time keeps it waiting until that time is reached.
        /// </summary>
        private static Boolean IsAutopollTimeoutExpired( DateTime unitAutopollTime, TimeSpan autopollPeriod )
        {
            TimeSpan timePassed = DateTime.Now - unitAutopollTime;
            return timePassed >= autopollPeriod;
        }

        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();

        private readonly AutopollManagerServices _svcs;
    }
}
