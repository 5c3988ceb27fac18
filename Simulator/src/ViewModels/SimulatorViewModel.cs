/*
 * Replays a chosen .tlo file line by line through a Server and records progress in a bindable log.
 * Play starts a worker thread that waits a fixed or timestamp-derived delay before each line and
 * then sends the line's message part. Pause, Play and Stop coordinate with that thread through the
 * shared _pause and _stop flags, together with Interrupt and Abort. The server starts in the
 * constructor, and a "close" message from the window stops both the thread and the server.
 */
using System;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Prism.Commands;
using Prism.Mvvm;
using Simulator.Helpers;
using Simulator.Models;
using DialogResult = System.Windows.Forms.DialogResult;

namespace Simulator.ViewModels
{
  public class SimulatorViewModel : BindableBase
  {
    /// <summary>
    /// Delays are in milliseconds. A Delay of 0 makes GetDelay use the file's own timestamps, and
    /// computed gaps are clamped to 0..10000.
    /// </summary>
    private const int DefaultDelay = 100;
    private const int MaxDelay = 10000;
    private const int MinDelay = 0;
    private readonly Server _server;
    private string _connectionState;
    private int _delay;
    private string _delayName;
    private string _delayToolTip;
    private string _fileName;
    private DateTime _lastDateTime;
    private string[] _lines;
    private bool _pause;
    private Thread _processLinesThread;
    private bool _stop;
    private string _text;

    public string ConnectionState
    {
      get { return _connectionState; }
      set { SetProperty(ref _connectionState, value); }
    }

    public int Delay
    {
      get { return _delay; }
      set
      {
        DelayName = value > 0 ? "Delay in ms" : "Realtime";
        SetProperty(ref _delay, value);
      }
    }

    public string DelayName
    {
      get { return _delayName; }
      set { SetProperty(ref _delayName, value); }
    }

    public string DelayToolTip
    {
      get { return _delayToolTip; }
      set { SetProperty(ref _delayToolTip, value); }
    }

    public string FileName
    {
      get { return _fileName; }
      set { SetProperty(ref _fileName, value); }
    }

    public DelegateCommand OpenFile { get; }

    public DelegateCommand NextFile { get; }

    public DelegateCommand Pause { get; }

    public DelegateCommand Play { get; }

    public DelegateCommand Stop { get; }

    public string Text
    {
      get { return _text; }
      set { SetProperty(ref _text, value); }
    }

    public SimulatorViewModel()
    {
      OpenFile = new DelegateCommand(HandleOpenFile);
      Play = new DelegateCommand(HandlePlay);
      Stop = new DelegateCommand(HandleStop);
      Pause = new DelegateCommand(HandlePause);
      NextFile = new DelegateCommand(HandleNextFile);
      Delay = DefaultDelay;
      DelayToolTip = "Enter " + MinDelay + " for realtime simulation.";
      _server = new Server();
      _lines = new string[] {};
      _stop = true;
      CreateListener();
      StartServer();
    }

    private void CreateListener()
    {
      Messenger.AddListener("close", HandleClose);
    }

    /// <summary>
    /// Checks for "R:", then "X:", then "S:". A tag at position 0 counts as absent, and a return of
    /// 0 means the line has no message.
    /// </summary>
    private static int FindMessage(string line)
    {
      var index = line.IndexOf("R:", StringComparison.Ordinal);
      if (index > 0)
        return index;
      index = line.IndexOf("X:", StringComparison.Ordinal);
      if (index > 0)
        return index;
      index = line.IndexOf("S:", StringComparison.Ordinal);
      if (index > 0)
        return index;
      return 0;
    }

    /// <summary>
    /// In realtime mode, lines stamped 12:00:00.000 and 12:00:00.250 produce a 250 ms wait before
    /// the second line. A 15000 ms gap logs a warning and waits 10000 ms.
    /// </summary>
    private int GetDelay(string line)
    {
      if (Delay > 0)
        return Delay;
      var index = line.IndexOf("T:", StringComparison.Ordinal);
      if (index < 0)
        return MinDelay;
      var parts = line.Substring(index + 2).Split(' ');
      if (parts.Length < 2)
        return MinDelay;
      DateTime dateTime;
      if (!DateTime.TryParseExact(parts[0].Trim() + " " + parts[1].Trim(), "yyyy.MM.dd HH:mm:ss.fff", CultureInfo.InvariantCulture, DateTimeStyles.None, out dateTime))
        return MinDelay;
      // ProcessLines sets _lastDateTime to MaxValue, so the first stamped line gives a negative
      // difference. That difference clamps to 0 and raises no warning.
      var difference = (dateTime - _lastDateTime).TotalMilliseconds;
      if (_lastDateTime != DateTime.MinValue && difference > MaxDelay)
        Text += "WARNING: Check the simulation file, the delay is to high: " + difference + " ms " + Environment.NewLine;
      if (difference < MinDelay)
        difference = MinDelay;
      if (difference > MaxDelay)
        difference = MaxDelay;
      _lastDateTime = dateTime;
      return (int) difference;
    }

    /// <summary>
    /// Unsubscribing drops the static Messenger's reference to this view model.
    /// </summary>
    private void HandleClose()
    {
      _processLinesThread?.Abort();
      _server?.Stop();
      RemoveListener();
    }

    /// <summary>
    /// Moves to the next numbered file, for example 07.tlo to 08.tlo. If the name isn't a number or
    /// the next file doesn't exist, the current lines stay loaded. In either case playback stays
    /// stopped.
    /// </summary>
    private void HandleNextFile()
    {
      _stop = true;
      _processLinesThread?.Abort();
      var directory = Path.GetDirectoryName(_fileName);
      var fileName = Path.GetFileNameWithoutExtension(_fileName);
      int number = 0;
      if (int.TryParse(fileName, out number))
      {
        number++;
        var newFileName = Path.Combine(directory, number.ToString().PadLeft(2, '0') + ".tlo");
        if (File.Exists(newFileName))
        {
          FileName = newFileName;
          _lines = File.ReadAllLines(newFileName);
        }
      }
    }

    private void HandleOpenFile()
    {
      _stop = true;
      _processLinesThread?.Abort();
      Text = string.Empty;
      var fileDialog = new OpenFileDialog
                       {
                         DefaultExt = ".tlo",
                         ShowReadOnly = true,
                         Filter = "tlo files (*.tlo)|*.tlo|All files (*.*)|*.*",
                         FilterIndex = 1,
                         RestoreDirectory = true
                       };
      // Only OK or Yes loads a file. Cancelling keeps the previous lines, although the log has
      // already been cleared.
      switch (fileDialog.ShowDialog())
      {
        case DialogResult.OK:
        case DialogResult.Yes:
          FileName = fileDialog.FileName;
          _lines = File.ReadAllLines(fileDialog.FileName);
          break;
      }
    }

    private void HandlePause()
    {
      // Only sets the flag. The worker notices it after its current delay and then sleeps until
      // Play interrupts it.
      _pause = true;
      Text += "Simulation paused." + Environment.NewLine;
    }

    private void HandlePlay()
    {
      // A live, paused worker is woken from its infinite sleep. Otherwise a new run starts only
      // when no run is active.
      if (_processLinesThread != null && _processLinesThread.IsAlive && _pause)
      {
        _pause = false;
        _processLinesThread.Interrupt();
      }
      else
      {
        if (!_stop)
          return;
        _stop = false;
        _pause = false;
        Text = string.Empty;
        _processLinesThread = new Thread(ProcessLines);
        _processLinesThread.Start();
      }
      Text += "Simulation started." + Environment.NewLine;
    }

    private void HandleStop()
    {
      _stop = true;
      _processLinesThread?.Abort();
      Text += "Simulation stoped." + Environment.NewLine;
    }

    private void ProcessLines()
    {
      if (_lines.Length == 0)
      {
        _stop = true;
        return;
      }
      _lastDateTime = DateTime.MaxValue;
      var lineNumber = 0;
      foreach (var line in _lines)
      {
        lineNumber++;
        int delay = GetDelay(line);
        Text += "Delay: " + delay + " ms (" + lineNumber + "/" + _lines.Length + ")" + Environment.NewLine;
        try
        {
          Thread.Sleep(delay);
        }
        catch (ThreadInterruptedException)
        {
        }
        // Pause is checked after the delay, so the current line is sent once playback resumes. Any
        // exception other than an interrupt while paused ends the loop.
        if (_pause)
        {
          try
          {
            Thread.Sleep(Timeout.Infinite);
          }
          catch (ThreadInterruptedException)
          {
          }
          catch (Exception)
          {
            break;
          }
        }
        else
        {
          if (_stop)
            break;
        }
        SendMessage(line);
      }
      Text += "Simulation completed." + Environment.NewLine;
      _stop = true;
    }

    private void RemoveListener()
    {
      Messenger.RemoveListener("close", HandleClose);
    }

    /// <summary>
    /// The trimmed text after the tag is sent. The log shows the untrimmed text only when Send
    /// succeeds, and the return value reports only whether a tag was found.
    /// </summary>
    private bool SendMessage(string line)
    {
      int index = FindMessage(line);
      if (index <= 0)
        return false;
      var message = line.Substring(index + 2);
      if (_server.Send(message.Trim()))
        Text += message + Environment.NewLine;
      return true;
    }

    private void ServerOnConnected(string message)
    {
      ConnectionState = message;
    }

    private void StartServer()
    {
      _server.Connected += ServerOnConnected;
      _server.Start();
    }
  }
}
