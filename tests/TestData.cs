using System;
using System.IO;
using MySql.Data.MySqlClient;

namespace Jalvelor.Tests
{
    /// <summary>
    /// The shipped DICOM files (data/) and rows in tb_cstore that point at them.
    /// </summary>
    public static class TestData
    {
        public const string ConnStr = "server=localhost;port=3306;user=root;password=<password>; database=demo;";

        /// <summary>data/NAME beside the tests: grey.dcm (32x32, 12 frames, 8 bit), rgb.dcm (16x16, 3 frames), g16.dcm (16x16, 16 bit, window set).</summary>
        public static string File(string name)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", name);
        }

        public static string NewAccno()
        {
            return "T" + Guid.NewGuid().ToString("N").Substring(0, 12);
        }

        /// <summary>A new empty folder for files a test writes.</summary>
        public static string NewDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "jalvelor-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>Registers a file as one series of the accession number, as the C-STORE receiver would.</summary>
        public static void AddSeries(string accno, string fileName)
        {
            using (var conn = new MySqlConnection(ConnStr))
            {
                conn.Open();
                var cmd = new MySqlCommand("insert into tb_cstore (accnumber,patname,patid,gender,birthday,studydate,modaility,filename,uuid,curindex) values (@acc,'ZHANG^SAN','P001','M','1960-01-02','2026-12-14','XA',@file,@uuid,0)", conn);
                cmd.Parameters.AddWithValue("@acc", accno);
                cmd.Parameters.AddWithValue("@file", fileName);
                cmd.Parameters.AddWithValue("@uuid", Guid.NewGuid().ToString());
                cmd.ExecuteNonQuery();
            }
        }
    }
}
