/*
 * Shows the time left until targettime as h:mm or h:mm:ss and redraws on each minute or second
 * boundary. SetTime arms a one-shot timer for the next boundary and redraws only when the target
 * changes or nothing is shown yet. Each tick stops the timer, redraws, and rearms through SetTime.
 */
using System;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Velrorel.Alt1.Wpf
{
  class CountdownDisplay : TextBlock
  {
    public DispatcherTimer timer;

    /// <summary>
    /// Target time, in the same milliseconds as Lib.TimeJs.
    /// </summary>
    public long targettime;

    /// <summary>
    /// Shared by all countdowns: true drops the seconds and ticks once a minute.
    /// </summary>
    public static bool minuteMode = true;

    public CountdownDisplay()
    {
      Text = "";

      timer = new DispatcherTimer();
      timer.Tick += Timer_tick;

    }

    private void Timer_tick(object sender, object ev)
    {
      timer.Stop();
      Draw();
    }

    private void Draw()
    {
      var ms = targettime - Lib.TimeJs();
      var seconds = ms / 1000;
      if (seconds < 0)
      {
        Text = minuteMode ? "0:00" : "0:00:00";
      }
      else
      {
        // E.g. 3725 s left gives 1:02, or 1:02:05 with seconds.
        var s = seconds % 60;
        var m = (seconds / 60) % 60;
        var h = (seconds / 60) / 60;
        Text = minuteMode ? $"{h}:{m:D2}" : $"{h}:{m:D2}:{s:D2}";
      }

      SetTime(targettime);
    }

    public void SetTime(long targettime)
    {
      int u = minuteMode ? 60000 : 1000;

      // Waits until the next whole unit: 45000 ms into a minute leaves 15000 ms.
      timer.Interval = TimeSpan.FromMilliseconds(u - (int)(Lib.TimeJs() % u));
      timer.Start();
      if (this.targettime != targettime || Text == "")
      {
        this.targettime = targettime;
        Draw();
      }
    }
  }
}
