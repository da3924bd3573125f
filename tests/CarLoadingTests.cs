/*
 * Exercises the car button end to end. Each test's constructor copies the database and the served
 * bundle tree into a fresh temporary folder, starts a Python FTP server on a free loopback port,
 * and points the current directory, the cache path and BUNDLE_SERVER_PATH at them before starting
 * the shell. Dispose undoes all of this. Each test picks a car by a shell command, then checks the
 * cached files and the children of the Body and WheelTire slots.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>
/// The car button: each test has its own copy of the database, the served folder and the cache
/// in a temporary directory, and its own bundle server (Debian's pyftpdlib) on a free port.
/// </summary>
public class CarLoadingTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test gets its own folder, which Dispose
    /// deletes.
    /// </summary>
    readonly string directory = Directory.CreateTempSubdirectory("tuning").FullName;
    readonly string previousDirectory = Directory.GetCurrentDirectory();
    readonly Process server;
    readonly Shell shell;

    public CarLoadingTests()
    {
        // Climbs from the build output one parent at a time until it reaches the folder that holds
        // the database.
        string root = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(root, "Assets/DataBase/mainDB.db")))
            root = Path.GetDirectoryName(root);
        Directory.CreateDirectory(Path.Combine(directory, "Assets/DataBase"));
        File.Copy(Path.Combine(root, "Assets/DataBase/mainDB.db"), Path.Combine(directory, "Assets/DataBase/mainDB.db"));
        // Keeps each file's path relative to stubs/ftp, so the tree under ftp is the one the
        // server serves with -d ftp from this working directory.
        foreach (string file in Directory.GetFiles(Path.Combine(root, "stubs/ftp"), "*", SearchOption.AllDirectories))
        {
            string copy = Path.Combine(directory, "ftp", Path.GetRelativePath(Path.Combine(root, "stubs/ftp"), file));
            Directory.CreateDirectory(Path.GetDirectoryName(copy));
            File.Copy(file, copy);
        }

        // Binding port 0 lets the system choose a free port; the listener is stopped so the server
        // can take that port.
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        server = Process.Start(new ProcessStartInfo("/usr/bin/python3", $"-m pyftpdlib -i 127.0.0.1 -p {port} -d ftp")
        {
            WorkingDirectory = directory,
            RedirectStandardError = true,
            RedirectStandardOutput = true,
        });
        // Reading both redirected streams in the background keeps the server from blocking on a
        // full pipe.
        server.BeginErrorReadLine();
        server.BeginOutputReadLine();
        // Polls every 100 ms and gives up after 100 tries, about ten seconds.
        for (int tries = 0; !Listening(port); tries++)
        {
            Assert.True(tries < 100, "the bundle server did not start");
            Thread.Sleep(100);
        }

        // Relative paths, such as the database path, now resolve inside the temporary copy.
        Directory.SetCurrentDirectory(directory);
        Application.persistentDataPath = Path.Combine(directory, "cache");
        Environment.SetEnvironmentVariable("BUNDLE_SERVER_PATH", $"ftp://127.0.0.1:{port}");
        Static.cameraType = TypeOfCamera.Center;
        shell = Shell.Start(false, 1920, 1080);
    }

    static bool Listening(int port)
    {
        try
        {
            using TcpClient client = new TcpClient("127.0.0.1", port);
            return true;
        }
        catch (SocketException)
        {
            return false;
        }
    }

    public void Dispose()
    {
        // The server must have exited before its folder is deleted, and the current directory is
        // restored first because it lies inside that folder.
        server.Kill();
        server.WaitForExit();
        Environment.SetEnvironmentVariable("BUNDLE_SERVER_PATH", null);
        Directory.SetCurrentDirectory(previousDirectory);
        Directory.Delete(directory, true);
    }

    Transform Slot(string name) => shell.scene.Find(name).transform;

    void Pick(string car)
    {
        shell.Run("CarSelectTab.OnClickCarButton " + car);
        shell.Run("wait 0.1");
    }

    [Fact]
    public void CarButtonFetchesTheBundlesAndLoadsBodyAndFourWheels()
    {
        Pick("Avante");
        Assert.True(File.Exists(Path.Combine(directory, "cache/Unity/Bundle/Hyundai/avante")));
        Assert.True(File.Exists(Path.Combine(directory, "cache/Unity/Bundle/WheelTire/wheel_17")));
        Assert.Equal("avante", Slot("Body").GetChild(0).gameObject.name);
        Transform wheels = Slot("WheelTire");
        Assert.Equal(4, wheels.childCount);
        // Expected x and z of each wheel; the odd indexes sit at x 0.8 and are turned 180 degrees
        // about y.
        float[,] stored = { { -0.8f, 1.35f }, { 0.8f, 1.35f }, { -0.8f, -1.3f }, { 0.8f, -1.3f } };
        for (int i = 0; i < 4; i++)
        {
            Transform wheel = wheels.GetChild(i);
            Assert.Equal("wheel_17", wheel.gameObject.name);
            Assert.True(Vector3.Distance(new Vector3(stored[i, 0], 0.35f, stored[i, 1]), wheel.position) < 1e-4f, wheel.position.ToString());
            Assert.Equal(i % 2 == 1 ? 180f : 0f, wheel.eulerAngles.y, 3);
        }
    }

    [Fact]
    public void CarWhoseWheelIsNullLoadsItsBodyAlone()
    {
        Pick("K5");
        Assert.Equal("k5", Slot("Body").GetChild(0).gameObject.name);
        Assert.Equal(0, Slot("WheelTire").childCount);
        Assert.False(Directory.Exists(Path.Combine(directory, "cache/Unity/Bundle/WheelTire")));
    }

    [Fact]
    public void SecondClickLoadsFromTheCacheWithTheServerStopped()
    {
        // With the server killed, the second load can only come from the cache; each click adds a
        // body and four wheels, hence 2 and 8.
        Pick("Sonata");
        server.Kill();
        server.WaitForExit();
        Pick("Sonata");
        Assert.Equal(2, Slot("Body").childCount);
        Assert.Equal(8, Slot("WheelTire").childCount);
    }

    [Fact]
    public void FailedDownloadIsNotCachedAndIsFetchedOnTheNextClick()
    {
        // Moving the served body away makes the first download fail; the test checks that nothing
        // was cached and that the next click fetches it once the file is back.
        string served = Path.Combine(directory, "ftp/Hyundai/avante");
        File.Move(served, served + ".away");
        Pick("Avante");
        Assert.Equal(0, Slot("Body").childCount);
        Assert.False(File.Exists(Path.Combine(directory, "cache/Unity/Bundle/Hyundai/avante")));
        File.Move(served + ".away", served);
        Pick("Avante");
        Assert.Equal("avante", Slot("Body").GetChild(0).gameObject.name);
    }
}
