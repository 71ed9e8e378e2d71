/*
 * Manages files on the meter's storage through one socket of the shared USB protocol host. Short
 * commands (format, reboot, open, close, size) send one frame under SyncTxLock, and open and close
 * then wait for ParseMessage to signal _waitAck. Whole-file transfers run on their own thread.
 * Reader asks for the size, opens the file and pulls reply frames until a short one arrives, while
 * ParseMessage appends each payload to readBytes. Writer opens with CreateAlways and sends 60-byte
 * chunks, retrying the whole file up to three times. _fileLock keeps transfers from overlapping,
 * and callbacks run on the worker thread.
 */
using ElreTec.Controller.UsbProtocol;
using ElreTec.DebugTools;
using System;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;

namespace ElreTec.Controller.UsbSockets
{
    public class FileSocket : ISocketInterface
    {
        /// <summary>
        /// Progress receives a percentage from 0 to 100; Complete reports success, and ReadComplete
        /// also passes the bytes read.
        /// </summary>
        public delegate void Progress(float percent);
        public delegate void Complete(bool isSuccess);
        public delegate void ReadComplete(bool isSuccess, byte[] data);
        public delegate void ResponseSize(int size);


        private IProtocolInterface _prot;
        private AutoResetEvent _waitAck = new AutoResetEvent(false);
        private LastOperation _lastOperation = LastOperation.pending;
        /// <summary>
        /// Holds the last thread started by ReaderAsync, which CancelRead joins.
        /// </summary>
        private Thread _reader = null;
        /// <summary>
        /// Reader and Writer hold this lock for a whole transfer, so a second transfer started
        /// meanwhile waits until the first finishes.
        /// </summary>
        private object _fileLock = new object();
        /// <summary>
        /// ParseMessage fills this from read replies and Reader resets it; readBytesIndex is the
        /// next free offset.
        /// </summary>
        private byte[] readBytes = null;
        private int readBytesIndex = 0;
        /// <summary>
        /// ParseMessage sets this on the receiving thread, and Reader's loop reads it together with
        /// _cancelRead.
        /// </summary>
        private bool isReadComplete = false;
        private bool _cancelRead = false;

        private enum Properties
        {
            format = 15,
            open = 16,
            close = 17,
            write = 18,
            read = 19,
            size = 20,

            reboot = 32,
            deepFormat = 33,

            ok = 0x7F,
            error = 0x7E,
        }

        /// <summary>
        /// These name the result code carried in byte 0 of an error reply; they are used only for
        /// the log line.
        /// </summary>
        private enum FResult
        {
            FR_OK = 0,				/* 0 */
            FR_DISK_ERR,			/* 1 */
            FR_INT_ERR,				/* 2 */
            FR_NOT_READY,			/* 3 */
            FR_NO_FILE,				/* 4 */
            FR_NO_PATH,				/* 5 */
            FR_INVALID_NAME,		/* 6 */
            FR_DENIED,				/* 7 */
            FR_EXIST,				/* 8 */
            FR_INVALID_OBJECT,		/* 9 */
            FR_WRITE_PROTECTED,		/* 10 */
            FR_INVALID_DRIVE,		/* 11 */
            FR_NOT_ENABLED,			/* 12 */
            FR_NO_FILESYSTEM,		/* 13 */
            FR_MKFS_ABORTED,		/* 14 */
            FR_TIMEOUT,				/* 15 */
            FR_LOCKED,				/* 16 */
            FR_NOT_ENOUGH_CORE,		/* 17 */
            FR_TOO_MANY_OPEN_FILES,	/* 18 */
            FR_INVALID_PARAMETER	/* 19 */
        }
        /// <summary>
        /// These mode bits go in the open frame; Open combines one access bit with one creation
        /// bit.
        /// </summary>
        private const byte FA_READ = 0x01;
        private const byte FA_OPEN_EXISTING = 0x00;
        private const byte FA_WRITE = 0x02;
        private const byte FA_CREATE_NEW = 0x04;
        private const byte FA_CREATE_ALWAYS = 0x08;
        private const byte FA_OPEN_ALWAYS = 0x10;

        public enum OpenMode
        {
            CreateNew = 0,
            CreateAlways = 1,
            OpenAlways = 2,
            Wr_OpenExisting = 3,
            Rd_OpenExisting = 4,
        }

        public FileSocket(IProtocolInterface protocolHost)
        {
            _prot = protocolHost;
        }
        public int Id { get; set; }


        /// <summary>
        /// Sends the command and returns true at once; no acknowledgement is awaited and the result
        /// of SendFrame is not checked.
        /// </summary>
        public bool Format()
        {
            lock (_prot.SyncTxLock)
            {
                CommandFrame cmdFrame = new CommandFrame();
                cmdFrame.socket = (byte)Id;
                cmdFrame.property = (byte)(0x80 + Properties.format);
                cmdFrame.dataLength = 0;
                _lastOperation = LastOperation.pending;
                _prot.SendFrame(cmdFrame);
            }
            return true;
        }
        /// <summary>
        /// Sends the reboot property and, like Format, returns true without waiting.
        /// </summary>
        public bool Reset()
        {
            lock (_prot.SyncTxLock)
            {
                CommandFrame cmdFrame = new CommandFrame();
                cmdFrame.socket = (byte)Id;
                cmdFrame.property = (byte)(0x80 + Properties.reboot);
                cmdFrame.dataLength = 0;
                _lastOperation = LastOperation.pending;
                _prot.SendFrame(cmdFrame);
            }
            return true;
        }
        /// <summary>
        /// Returns whatever SendFrame reports and leaves _lastOperation untouched.
        /// </summary>
        public bool DeepFormat()
        {
            bool rv = false;
            lock (_prot.SyncTxLock)
            {
                CommandFrame cmdFrame = new CommandFrame();
                cmdFrame.socket = (byte)Id;
                cmdFrame.property = (byte)(0x80 + Properties.deepFormat);
                cmdFrame.dataLength = 0;
                rv = _prot.SendFrame(cmdFrame);
            }
            return rv;
        }
        public bool Open(string path, OpenMode openMode)
        {
            lock (_prot.SyncTxLock)
            {
                // Paths of 58 characters or more are refused before anything is sent, because the
                // frame carries the path, a zero terminator and a mode byte.
                if (path.Length >= 58) return false;
                CommandFrame cmdFrame = new CommandFrame();
                byte mode = FA_READ;
                // Any value outside the enum keeps FA_READ; for example CreateAlways gives 0x02 |
                // 0x08 = 0x0A, and Rd_OpenExisting gives 0x01.
                switch (openMode)
                {
                    case OpenMode.CreateAlways: mode = FA_WRITE | FA_CREATE_ALWAYS; break;
                    case OpenMode.CreateNew: mode = FA_WRITE | FA_CREATE_NEW; break;
                    case OpenMode.OpenAlways: mode = FA_WRITE | FA_OPEN_ALWAYS; break;
                    case OpenMode.Rd_OpenExisting: mode = FA_READ | FA_OPEN_EXISTING; break;
                    case OpenMode.Wr_OpenExisting: mode = FA_WRITE | FA_OPEN_EXISTING; break;
                }
                cmdFrame.socket = (byte)Id;
                cmdFrame.property = (byte)(0x80 + Properties.open);
                // For a 10-character path the payload is 12 bytes: the characters in bytes 0–9, a
                // zero in byte 10 and the mode in byte 11.
                cmdFrame.dataLength = (byte)(path.Length + 2);
                Array.Copy(Encoding.Default.GetBytes(path), cmdFrame.data, path.Length);
                int pos = path.Length;
                cmdFrame.data[pos++] = 0;
                cmdFrame.data[pos] = mode;
                _lastOperation = LastOperation.pending;
                _prot.SendFrame(cmdFrame);
                AwaitAnswer(1000);
            }
            return true;
        }
        public bool Close()
        {
            lock (_prot.SyncTxLock)
            {
                CommandFrame cmdFrame = new CommandFrame();
                cmdFrame.socket = (byte)Id;
                cmdFrame.property = (byte)(0x80 + Properties.close);
                cmdFrame.dataLength = 0;
                _lastOperation = LastOperation.pending;
                _prot.SendFrame(cmdFrame);
                AwaitAnswer(1000);
            }
            return true;
        }
        /// <summary>
        /// Writer's recovery path uses this: it sends close and sleeps a fixed second instead of
        /// waiting for the acknowledgement, so a missing or refused reply cannot throw here.
        /// </summary>
        private bool QuickClose()
        {
            lock (_prot.SyncTxLock)
            {
                CommandFrame cmdFrame = new CommandFrame();
                cmdFrame.socket = (byte)Id;
                cmdFrame.property = (byte)(0x80 + Properties.close);
                cmdFrame.dataLength = 0;
                _lastOperation = LastOperation.pending;
                _prot.SendFrame(cmdFrame);
                Thread.Sleep(1000);
            }
            return true;
        }
        /// <summary>
        /// The request goes out with the command bit clear, and the size arrives later in
        /// ParseMessage, which passes it to the stored callback. This returns true before the
        /// answer, and the callback stays stored for later size replies.
        /// </summary>
        public bool Size(string path, ResponseSize responseCallback)
        {
            lock (_prot.SyncTxLock)
            {
                if (path.Length >= 58) return false;
                _responseSize = responseCallback;
                CommandFrame cmdFrame = new CommandFrame();
                cmdFrame.socket = (byte)Id;
                cmdFrame.property = (byte)(Properties.size);
                cmdFrame.dataLength = (byte)(path.Length + 1);
                Array.Copy(Encoding.Default.GetBytes(path), cmdFrame.data, path.Length);
                int pos = path.Length;
                cmdFrame.data[pos++] = 0;
                _lastOperation = LastOperation.pending;
                _prot.SendFrame(cmdFrame);
            }
            return true;
        }
        private ResponseSize _responseSize;
        /// <summary>
        /// Reader's size callback stores the size and wakes Reader's wait on _waitSize.
        /// </summary>
        private void SizeCallback(int size)
        {
            _filesize = size;
            _waitSize.Set();
        }

        /// <summary>
        /// Asks for the next chunk; ParseMessage's read case appends it and sets _waitAck, which
        /// AwaitAnswer here waits for.
        /// </summary>
        private void ReadSingleFrame()
        {
            lock (_prot.SyncTxLock)
            {
                CommandFrame cmdFrame = new CommandFrame();
                cmdFrame.socket = (byte)Id;
                cmdFrame.property = (byte)(0x80 + Properties.read);
                cmdFrame.dataLength = 0;
                _lastOperation = LastOperation.pending;
                _prot.SendFrame(cmdFrame);
                AwaitAnswer(1000);
            }
        }
        private class ReaderSetup
        {
            public string filename;
            public Progress OnProgress;
            public ReadComplete OnComplete;
        }

        private int _filesize;
        private AutoResetEvent _waitSize = new AutoResetEvent(false);

        private void Reader(object args)
        {
            lock (_fileLock)
            {
                ReaderSetup setup = (ReaderSetup)args;
                try
                {
                    // Clears state left by an earlier read and resets both events, so a stale
                    // signal cannot satisfy the waits below.
                    _cancelRead = false;
                    readBytes = null;
                    readBytesIndex = 0;
                    System.DateTime dt = System.DateTime.Now;
                    _waitAck.Reset();
                    _waitSize.Reset();
                    Size(setup.filename, SizeCallback);
                    // If no size reply arrives within 10 s, the read ends as failed without
                    // opening the file.
                    if (!_waitSize.WaitOne(10000))
                    {
                        setup.OnComplete?.Invoke(false, null);
                        return;
                    }
                    // A negative size becomes 1, so the percentage is computed against a positive
                    // size.
                    if (_filesize < 0) _filesize = 1;
                    Thread.Sleep(100);
                    Open(setup.filename, OpenMode.Rd_OpenExisting);
                    Thread.Sleep(100);
                    isReadComplete = false;
                    int progressCounter = 0;
                    // The loop stops when ParseMessage sees a frame shorter than 60 bytes or
                    // CancelRead sets _cancelRead; a cancelled read still reports 100 and success
                    // with the bytes gathered so far.
                    do
                    {
                        ReadSingleFrame();
                        if (setup.OnProgress != null)
                        {
                            // Progress is reported once every 102 frames: the counter runs from 0
                            // to 101 and resets on the call that finds 101.
                            if (progressCounter++ > 100)
                            {
                                progressCounter = 0;
                                setup.OnProgress((float)(readBytes.Length * 100) / _filesize);
                            }
                        }
                    } while (!isReadComplete && !_cancelRead);
                    setup.OnProgress?.Invoke(100);
                    this.Close();
                    DebugLog.Log($"Read {readBytes.Length} bytes in {(DateTime.Now - dt).TotalMilliseconds}ms");
                    setup.OnComplete?.Invoke(true, readBytes);
                    return;
                }
                catch
                {
                    try { QuickClose(); } catch { }
                }
                setup.OnComplete?.Invoke(false, null);
            }
        }
        public void ReaderAsync(string path, Progress progressCallback, ReadComplete completeCallback)
        {
            try
            {
                ReaderSetup setup = new ReaderSetup();
                setup.filename = path;
                setup.OnComplete = completeCallback;
                setup.OnProgress = progressCallback;
                _reader = new Thread(Reader);
                _reader.Start(setup);
            }
            catch { }
        }
        /// <summary>
        /// Sets the flag the read loop checks and waits up to 3 s for the thread; if no read was
        /// ever started, the null _reader throws and the catch discards it.
        /// </summary>
        public void CancelRead()
        {
            try
            {
                _cancelRead = true;
                _reader.Join(3000);
            }
            catch { }
        }

        private void WriteSingleFrame(byte[] data)
        {
            lock (_prot.SyncTxLock)
            {
                CommandFrame cmdFrame = new CommandFrame();
                // Caps the payload at the frame's data capacity; Writer already passes at most 60
                // bytes.
                int writeCount = Math.Min(cmdFrame.data.Length, data.Length);
                cmdFrame.socket = (byte)Id;
                cmdFrame.property = (byte)(0x80 + Properties.write);
                cmdFrame.dataLength = (byte)writeCount;
                Array.Copy(data, cmdFrame.data, writeCount);
                _lastOperation = LastOperation.pending;
                _prot.SendFrame(cmdFrame);
                AwaitAnswer(2000);
            }
        }
        private class WriterSetup
        {
            public string filename;
            public byte[] data;
            public Progress OnProgress;
            public Complete OnComplete;
        }
        private void Writer(object args)
        {
            lock (_fileLock)
            {
                int retry = 0;
                WriterSetup setup = (WriterSetup)args;
                // Each attempt restarts from byte 0 and reopens with CreateAlways, so the file is
                // rewritten whole; after a successful attempt, break leaves retry below 3.
                for (retry = 0; retry < 3; retry++)
                {
                    try
                    {
                        _waitAck.Reset();
                        System.DateTime dt = System.DateTime.Now;
                        int bytesRemaining = setup.data.Length;
                        int bytesWritten = 0;
                        DebugLog.Log($"Writing {setup.data.Length} bytes to {setup.filename}");
                        Open(setup.filename, OpenMode.CreateAlways);
                        while (bytesRemaining > 0)
                        {
                            // For 150 bytes the chunks are 60, 60 and 30, and integer division
                            // gives progress reports of 40, 80 and 100. Empty data skips the loop,
                            // so the file is created, closed and reported as written with no
                            // progress call.
                            int sendCount = Math.Min(60, setup.data.Length - bytesWritten);
                            byte[] partialBytes = new byte[sendCount];
                            Array.Copy(setup.data, bytesWritten, partialBytes, 0, sendCount);
                            WriteSingleFrame(partialBytes);
                            bytesRemaining -= sendCount;
                            bytesWritten += sendCount;
                            if (setup.OnProgress != null) setup.OnProgress((bytesWritten * 100) / setup.data.Length);
                        }
                        Close();
                        DebugLog.Log($"Wrote {setup.data.Length} bytes in {(DateTime.Now - dt).TotalMilliseconds}ms");
                        setup.OnComplete?.Invoke(true);
                        break;
                    }
                    catch (Exception ex)
                    {
                        // After a failure the code pauses, closes the file without waiting for an
                        // answer, and pauses again before the next attempt.
                        DebugLog.Log(ex.Message);
                        Thread.Sleep(1000);
                        QuickClose();
                        Thread.Sleep(1000);
                    }
                }
                // retry reaches 3 only when all three attempts threw.
                if (retry >= 3)
                    setup.OnComplete?.Invoke(false);
            }
        }
        public void WriteAsync(string path, byte[] data, Progress progressCallback, Complete completeCallback)
        {
            try
            {

                WriterSetup setup = new WriterSetup();
                setup.filename = path;
                setup.data = data;
                setup.OnComplete = completeCallback;
                setup.OnProgress = progressCallback;
                Thread reader = new Thread(Writer);
                reader.Start(setup);
            }
            catch { }
        }


        public void ParseMessage(CommandFrame cmdFrame)
        {
            try
            {
                Commands command = (Commands)((cmdFrame.property & 0x80) >> 7);
                Properties property = (Properties)(cmdFrame.property & 0x7F);
                switch (command)
                {
                    case Commands.get:break;
                    case Commands.set:
                        switch (property)
                        {
                            case Properties.ok:
                                Console.Write(".");
                                _lastOperation = LastOperation.success;
                                _waitAck.Set();
                                break;
                            case Properties.error:
                                _lastOperation = LastOperation.fail;
                                _waitAck.Set();
                                DebugLog.Log($"FRES: {(FResult)cmdFrame.data[0]}");
                                break;
                            case Properties.read:
                                // The first read reply allocates exactly its own length, and later
                                // replies grow the array by their length when needed; for example
                                // 60, then 120, then 145 after a 25-byte frame.
                                if (readBytes == null)
                                {
                                    readBytes = new byte[cmdFrame.dataLength];
                                    readBytesIndex = 0;
                                }
                                else if (readBytes.Length < readBytesIndex + cmdFrame.dataLength)
                                {
                                    Array.Resize(ref readBytes, readBytes.Length + cmdFrame.dataLength);
                                }
                                Array.Copy(cmdFrame.data, 0, readBytes, readBytesIndex, cmdFrame.dataLength);
                                readBytesIndex += cmdFrame.dataLength;
                                _lastOperation = LastOperation.success;
                                // A full 60-byte frame means more may follow; any shorter frame,
                                // including an empty one, marks the end of the file.
                                isReadComplete = (cmdFrame.dataLength != 60);
                                _waitAck.Set();
                                break;
                            case Properties.size:
                                if (_responseSize != null)
                                {
                                    // The size is read from data bytes 0–3 in machine byte order;
                                    // the reply is ignored when no callback has been stored.
                                    int fileSize = BitConverter.ToInt32(cmdFrame.data, 0);
                                    _responseSize(fileSize);
                                }
                                break;
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                DebugLog.Log($"Exception fw socket: parsing msg - {ex.Message}");
            }
        }

        /// <summary>
        /// On timeout the host is reset and the method throws, and a fail reply throws as well.
        /// </summary>
        private void AwaitAnswer(int timeoutMs)
        {
            if (!_waitAck.WaitOne(timeoutMs))
            {
                _prot.Reset();
                throw new ProtExceptions("No answer from device");
            }
            if (_lastOperation == LastOperation.fail)
            {
                throw new ProtExceptions("Operation refused by device");
            }
        }
    }
}
