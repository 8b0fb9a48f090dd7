/*
 * Reads a serial port on a worker and hands the reads to callers one result at a time. DoWorkAsync
 * reads repeatedly into a shared buffer, copies the bytes into a new DataReadResult and stores it
 * through ProduceResultAsync, stopping after the first failed read. ReadDataAsync takes the stored
 * result through ConsumeResultAsync, and two semaphores make the producer wait until the previous
 * result has been consumed. An error in the worker produces a failed result, so a waiting reader
 * still gets an answer.
 */
using RalleLor.GuardTracker.Common.Diagnostics;
using RalleLor.GuardTracker.Common.WorkerServices;
using NLog;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace RalleLor.GuardTracker.Server.Communications.Gsm.Hardware.DataRead;

internal class DataReader : WorkerService
{
    private static readonly Logger _logger = LogManager.GetCurrentClassLogger();

    private readonly PortAsync portAsync;

    /// <summary>
    /// hasItem starts at 0 and hasSpace at 1, forming a one-slot handoff: the producer waits on
    /// hasSpace and the consumer on hasItem.
    /// </summary>
    private SemaphoreSlim? hasItem = new(0, 1);
    private SemaphoreSlim? hasSpace = new(1, 1);

    private DataReadResult? savedResult;

    /// <summary>
    /// Reused for every read; only the first count bytes are copied out, so results never share
    /// this array.
    /// </summary>
    private readonly byte[] buffer = new byte[256];

    public DataReader(PortAsync portAsync, IFaultLogger faultLogger) : base(faultLogger)
    {
        this.portAsync = portAsync;
    }

    protected override Logger Logger => _logger;

    public override WorkerServiceKind Kind => WorkerServiceKind.DataReceiver;

    protected override bool Looped => false;

    /// <summary>
    /// Publishes a failed result so that a waiting consumer learns reading stopped, then calls
    /// OnLoopErrorAsync.
    /// </summary>
    protected override async Task OnErrorAsync(Exception ex, CancellationToken ct)
    {
        Logger.Trace("");
        await ProduceResultAsync(DataReadResult.GetFailed(), ct);
        await OnLoopErrorAsync();
    }

    protected override async Task DoWorkAsync(CancellationToken ct)
    {
        Logger.Trace("");

        for (; ; )
        {
            var dataReadResult = await PortReadDataAsync(ct);

            await ProduceResultAsync(dataReadResult, ct);

            // The failed result is produced before breaking, so the consumer sees it.
            if (!dataReadResult.Success)
                break;
        }
    }

    private async Task<DataReadResult> PortReadDataAsync(CancellationToken ct)
    {
        Logger.Trace("");

        int count = await portAsync.ReadDataAsync(buffer, ct);
        // A negative count is a failure; zero bytes still yield a success with an empty array.
        if (count < 0)
            return DataReadResult.GetFailed();

        var data = new byte[count];
        Array.Copy(buffer, data, count);
        return DataReadResult.GetSuccess(data);
    }

    private async Task ProduceResultAsync(DataReadResult result, CancellationToken ct)
    {
        Logger.Trace(ByteArrayFormatter.Instance, "Result to produce: success = {0}, data = {1}", result.Success, result.Data);

        await hasSpace!.WaitAsync(ct);
        try
        {
            Logger.Trace("Result produced");
            savedResult = result;
        }
        finally
        {
            hasItem!.Release();
        }
    }

    private async Task<DataReadResult> ConsumeResultAsync(TimeSpan waitTimeout, CancellationToken ct)
    {
        Logger.Trace("waitTimeout = {0}", waitTimeout);

        // On timeout, an empty successful result is returned and no slot is taken.
        if (!await hasItem!.WaitAsync(waitTimeout, ct))
            return DataReadResult.GetSuccess(new byte[0]);

        try
        {
            Logger.Trace(ByteArrayFormatter.Instance, "Result consumed: success = {0}, data = {1}", savedResult!.Success, savedResult!.Data);
            return savedResult;
        }
        finally
        {
            hasSpace!.Release();
        }
    }

    public async Task<DataReadResult> ReadDataAsync(TimeSpan waitTimeout, CancellationToken ct)
    {
        Logger.Trace("waitTimeout = {0}", waitTimeout);
        return await ConsumeResultAsync(waitTimeout, ct);
    }

    protected override void DisposeResources()
    {
        base.DisposeResources();

        // Each semaphore is nulled after disposal, so a repeated call skips it.
        if (hasItem is not null)
        {
            hasItem.Dispose();
            hasItem = null;
        }
        if (hasSpace is not null)
        {
            hasSpace.Dispose();
            hasSpace = null;
        }
    }
}
