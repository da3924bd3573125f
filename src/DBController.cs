/*
 * Reads car setup data from a SQLite file for the car picker and registers itself as
 * Scripts.dbController in Awake. Start sets the connection string, so queries only work after it
 * has run. Each query method opens its own connection and selects rows whose CarName matches the
 * given key through a bound parameter. If several rows match, the last one read wins. If none
 * match, the default value of the return type comes back.
 */
using System;
using Mono.Data.Sqlite;
using UnityEngine;

public class DBController : MonoBehaviour
{
    string dbPath;

    private void Awake()
    {
        Scripts.dbController = this;
    }

    private void Start()
    {
        // The data source path is relative, so it resolves against the process working directory.
        dbPath = "Data Source=Assets/DataBase/mainDB.db";
    }

    /// <summary>
    /// Returns the bundle path and name for a car. With no matching row, both fields stay null.
    /// </summary>
    public BundleInfo GetCarBundleInfo(string carInfo)
    {
        BundleInfo bundleInfo = new BundleInfo();
        using SqliteConnection connection = new SqliteConnection(dbPath);
        connection.Open();
        using SqliteCommand command = new SqliteCommand("SELECT * FROM CarBundleInfo WHERE CarName=@carName", connection);
        command.Parameters.AddWithValue("@carName", carInfo);
        using SqliteDataReader reader = command.ExecuteReader();
        while (reader.Read())
        {
            bundleInfo.bundlePath = (string)reader["bundlePath"];
            bundleInfo.bundleName = (string)reader["bundleName"];
        }
        reader.Close();
        connection.Close();
        return bundleInfo;
    }

    public string[] GetSelectedPartsName(string carInfo)
    {
        // The array has one slot per TypeOfPart value (11), indexed by the enum's integer value.
        string[] selectedParts = new string[Enum.GetValues(typeof(TypeOfPart)).Length];
        using SqliteConnection connection = new SqliteConnection(dbPath);
        connection.Open();
        using SqliteCommand command = new SqliteCommand("SELECT * FROM SelectedParts WHERE CarName=@carName", connection);
        command.Parameters.AddWithValue("@carName", carInfo);
        using SqliteDataReader reader = command.ExecuteReader();
        while (reader.Read())
        {
            for (int i = 0; i < Enum.GetValues(typeof(TypeOfPart)).Length; i++)
            {
                try
                {
                    // Part i is read from column i + 1, so column 0 is skipped. For example,
                    // WheelTire (6) comes from column 7.
                    selectedParts[i] = (string)reader[i + 1];
                }
                catch
                {
                    selectedParts[i] = null;
                }
            }
        }
        reader.Close();
        connection.Close();
        return selectedParts;
    }

    /// <summary>
    /// Reads the four wheel positions for a car. With no matching row, all coordinates stay at
    /// zero.
    /// </summary>
    public PartsTransform GetPartsTransform(string carInfo)
    {
        PartsTransform partsTransform = new PartsTransform();
        using SqliteConnection connection = new SqliteConnection(dbPath);
        connection.Open();
        using SqliteCommand command = new SqliteCommand("SELECT * FROM PartsTransform WHERE CarName=@carName", connection);
        command.Parameters.AddWithValue("@carName", carInfo);
        using SqliteDataReader reader = command.ExecuteReader();
        while (reader.Read())
        {
            partsTransform.WheelTire1.X = (float)reader["WheelTire1_Position_X"];
            partsTransform.WheelTire1.Y = (float)reader["WheelTire1_Position_Y"];
            partsTransform.WheelTire1.Z = (float)reader["WheelTire1_Position_Z"];
            partsTransform.WheelTire2.X = (float)reader["WheelTire2_Position_X"];
            partsTransform.WheelTire2.Y = (float)reader["WheelTire2_Position_Y"];
            partsTransform.WheelTire2.Z = (float)reader["WheelTire2_Position_Z"];
            partsTransform.WheelTire3.X = (float)reader["WheelTire3_Position_X"];
            partsTransform.WheelTire3.Y = (float)reader["WheelTire3_Position_Y"];
            partsTransform.WheelTire3.Z = (float)reader["WheelTire3_Position_Z"];
            partsTransform.WheelTire4.X = (float)reader["WheelTire4_Position_X"];
            partsTransform.WheelTire4.Y = (float)reader["WheelTire4_Position_Y"];
            partsTransform.WheelTire4.Z = (float)reader["WheelTire4_Position_Z"];
        }
        reader.Close();
        connection.Close();
        return partsTransform;
    }
}

/// <summary>
/// Names one bundle as a folder path plus a file name. BundleController joins them under its server
/// and local base paths.
/// </summary>
public struct BundleInfo
{
    public string bundlePath;
    public string bundleName;
}

/// <summary>
/// Holds four wheel positions as System.Numerics vectors. CarSelectTab copies their X, Y and Z into
/// UnityEngine vectors before spawning.
/// </summary>
public struct PartsTransform
{
    public System.Numerics.Vector3 WheelTire1;
    public System.Numerics.Vector3 WheelTire2;
    public System.Numerics.Vector3 WheelTire3;
    public System.Numerics.Vector3 WheelTire4;
}
