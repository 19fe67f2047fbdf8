/*
 * Sets up the headless Avalonia application that every test runs on, with Skia rendering real
 * frames so pixels can be read back. It supplies helpers to load a XAML file from the test
 * assembly's resources and to copy a frame into a byte array. It also provides two fakes: a
 * viewport with a linear data-to-screen map that raises Changed from each setter, and a data
 * provider backed by a BehaviorSubject.
 */
using System;
using System.Reactive.Subjects;
using System.Runtime.InteropServices;
using Avalonia;
using Avalonia.Headless;
using Avalonia.Markup.Xaml;
using Avalonia.Media.Imaging;
using JetBrains.Common.Timeline.Framework.View.Avalonia.Tests;
using JetBrains.Common.Util.DataPipes;
using JetBrains.Common.Util.ViewModel.Transforms;

[assembly: AvaloniaTestApplication(typeof(TestApplication))]

namespace JetBrains.Common.Timeline.Framework.View.Avalonia.Tests;

public class TestApplication : global::Avalonia.Application
{
  // Skia draws the frames that the tests read pixels from
  public static AppBuilder BuildAvaloniaApp() =>
    AppBuilder.Configure<TestApplication>().UseSkia().UseHeadless(new AvaloniaHeadlessPlatformOptions { UseHeadlessDrawing = false });

  public static T LoadXaml<T>(string file) =>
    (T)AvaloniaXamlLoader.Load(new Uri($"avares://JetBrains.Common.Timeline.Framework.View.Avalonia.Tests/{file}"));

  /// <summary>The frame's pixels, 4 bytes (R, G, B, A) each, row after row.</summary>
  public static byte[] Pixels(Bitmap frame)
  {
    var pixels = new byte[frame.PixelSize.Width * frame.PixelSize.Height * 4];
    // The array is pinned so its address stays fixed while CopyPixels writes into it; the row
    // stride is width times 4 bytes.
    var handle = GCHandle.Alloc(pixels, GCHandleType.Pinned);
    frame.CopyPixels(new PixelRect(frame.PixelSize), handle.AddrOfPinnedObject(), pixels.Length, frame.PixelSize.Width * 4);
    handle.Free();
    return pixels;
  }
}

/// <summary>The caller's viewport: the visible data range spread over the screen width.</summary>
public class TestViewport : IViewport
{
  private double myScreenWidth;

  public TestViewport(double start, double end)
  {
    (VisibleStart, VisibleEnd) = (start, end);
  }

  public double ScreenWidth
  {
    get => myScreenWidth;
    set
    {
      myScreenWidth = value;
      // Controls listening to Changed learn of a new width here as well as through
      // SetVisibleRange.
      Changed?.Invoke(this, EventArgs.Empty);
    }
  }

  public double VisibleStart { get; private set; }
  public double VisibleEnd { get; private set; }

  public void SetVisibleRange(double start, double end)
  {
    (VisibleStart, VisibleEnd) = (start, end);
    Changed?.Invoke(this, EventArgs.Empty);
  }

  /// <summary>
  /// For example, with visible range 0 to 10 over width 200, data 5 maps to screen 100.
  /// </summary>
  public double DataToScreen(double data) => (data - VisibleStart) / (VisibleEnd - VisibleStart) * ScreenWidth;
  /// <summary>
  /// This is the inverse of DataToScreen: with the same range and width, screen 100 maps back to
  /// data 5.
  /// </summary>
  public double ScreenToData(double screen) => VisibleStart + screen / ScreenWidth * (VisibleEnd - VisibleStart);
  public event EventHandler Changed;
}

/// <summary>The caller's data: a value that it sets.</summary>
public class TestProvider<T>(T value) : IDataProvider<T>
{
  /// <summary>
  /// The subject replays its latest value to each new subscriber, so a late subscriber still gets
  /// the current data, and OnNext pushes new data to all subscribers.
  /// </summary>
  public readonly BehaviorSubject<T> Value = new(value);
  public IDisposable Subscribe(IObserver<T> observer) => Value.Subscribe(observer);
}
