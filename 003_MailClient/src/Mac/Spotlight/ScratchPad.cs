/*
 * Owns a write-ahead-log DataStore and the ScratchPadRepository built on it. Dispose releases the
 * repository before its store and nulls both, so a repeated Dispose does nothing.
 */
using MailClient.Storage.Data;

namespace MailClient.Mac.Spotlight;

public class ScratchPad : IScratchPad, IDisposable
{
    public DataStore DataStore { get; private set; }
    public ScratchPadRepository Repository { get; private set; }

    public ScratchPad(string location)
    {
        DataStore = new DataStore(location, DataStoreOptions.WriteAheadLog);
        Repository = new ScratchPadRepository(DataStore, string.Empty, null);
    }

    public void Dispose()
    {
        if (Repository != null) {
            Repository.Dispose();
            DataStore?.Dispose();
            Repository = null!;
            DataStore = null!;
        }
    }

    public void Clear() => Repository?.Clear();
}
