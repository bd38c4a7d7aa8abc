using System;
using System.Data;
using System.Linq;
using com.soltalin.medical.jalvelor;
using MySql.Data.MySqlClient;
using Xunit;

namespace Jalvelor.Tests
{
    /// <summary>DbHelper against the demo database: users, the items and combox catalogues, the DICOM list.</summary>
    public class DbHelperTests
    {
        static string NewName()
        {
            return "t" + Guid.NewGuid().ToString("N").Substring(0, 12);
        }

        static object Scalar(string sql, string acc = null)
        {
            using (var conn = new MySqlConnection(TestData.ConnStr))
            {
                conn.Open();
                var cmd = new MySqlCommand(sql, conn);
                cmd.Parameters.AddWithValue("@acc", acc);
                return cmd.ExecuteScalar();
            }
        }

        [Fact]
        public void AddedUserLogsInWithItsPasswordOnly()
        {
            var db = new DbHelper();
            string name = NewName();
            // An id above the Int16 range is a valid INT id; a non-numeric one is refused.
            string id = Scalar("select greatest(coalesce(max(id),0)+1,40000) from users").ToString();
            Assert.False(db.Adduser("abc", name, "医生", "pw1"));
            Assert.True(db.Adduser(id, name, "医生", "pw1"));
            Assert.True(db.Login(name, "pw1"));
            Assert.False(db.Login(name, "pw2"));
            // The password is stored hashed, and the stored text is no password itself.
            string stored = (string)Scalar("select password from users where name=@acc", name);
            Assert.DoesNotContain("pw1", stored);
            Assert.False(db.Login(name, stored));
            // A row written before hashing, with its password as text, still logs in.
            string old = NewName();
            Scalar("insert into users values (" + Scalar("select max(id)+1 from users") + ",@acc,'医生','pw3')", old);
            Assert.True(db.Login(old, "pw3"));
            Assert.False(db.Login(old, "pw1"));
        }

        [Fact]
        public void ItemsCatalogue()
        {
            var db = new DbHelper();
            string cls = NewName(), name = NewName();
            Assert.False(db.Haveitem(name));
            // A class field lists class ids separated by commas; listing by class matches any of them.
            string[] classes = { cls, cls + ",1", "1," + cls + ",2", "1," + cls, cls + "1" };
            string[] names = classes.Select((c, i) => name + i).ToArray();
            for (int i = 0; i < 5; i++) Assert.True(db.Itemadd(names[i], classes[i]));
            Assert.True(db.Haveitem(names[0]));
            DataTable dt = db.Itemslist(cls);
            Assert.Equal(names.Take(4), dt.Rows.Cast<DataRow>().Select(r => (string)r["name"]));
            Assert.Equal("box", dt.Rows[0]["type"]);

            int id = db.Class_id(names[0], out string msg);
            Assert.Equal("success", msg);
            Assert.Equal((int)dt.Rows[0]["id"], id);
            Assert.True(db.Item_maxid() >= db.Class_id(names[4], out msg));
            Assert.Equal(cls, db.Item_class(id));

            Assert.True(db.Itemrename(id, name));
            Assert.True(db.Haveitem(name));
            Assert.False(db.Haveitem(names[0]));
            Assert.True(db.Itemreclass(id, "7,8"));
            Assert.Equal("7,8", db.Item_class(id));

            Assert.True(db.Itemdel(name));
            Assert.False(db.Haveitem(name));
            Assert.Equal(-1, db.Class_id(name, out msg));
            Assert.NotEqual("", msg);
            Assert.Equal("false", db.Item_class(id));
        }

        [Fact]
        public void ComboxCatalogue()
        {
            var db = new DbHelper();
            string cls = NewName(), item = NewName();
            Assert.False(db.Haveitem2(item));
            Assert.True(db.Itemadd2(item, cls));
            Assert.True(db.Itemadd2(item + "b", "1," + cls));
            Assert.True(db.Haveitem2(item));
            DataTable dt = db.Itemslist2(cls);
            Assert.Equal(new[] { item, item + "b" }, dt.Rows.Cast<DataRow>().Select(r => (string)r["item"]));

            int id = db.Class_id2(item, out string msg);
            Assert.Equal("success", msg);
            Assert.Equal((int)dt.Rows[0]["id"], id);
            Assert.Equal(cls, db.Item_class2(id));
            Assert.True(db.Itemrename2(id, item + "c"));
            Assert.False(db.Haveitem2(item));
            // A numeric class of its own, so combox by class finds this row alone.
            int numClass = 1000000000 + id;
            Assert.True(db.Itemreclass2(id, numClass.ToString()));
            Assert.Equal(numClass.ToString(), db.Item_class2(id));
            Assert.Equal(new[] { item + "c" }, db.Comboxfind2(numClass).Rows.Cast<DataRow>().Select(r => (string)r["item"]));

            Assert.Equal(-1, db.Class_id2(item, out msg));
            Assert.NotEqual("", msg);
        }

        [Fact]
        public void DicomListReadsSeriesOfAccessionInOrder()
        {
            string acc = TestData.NewAccno();
            TestData.AddSeries(acc, TestData.File("grey.dcm"));
            TestData.AddSeries(acc, TestData.File("rgb.dcm"));
            TestData.AddSeries(TestData.NewAccno(), TestData.File("g16.dcm"));
            Scalar("update tb_cstore set curindex=id+1 where accnumber=@acc", acc);

            var list = new DbHelper().getDicomListByAccno(acc);
            Assert.Equal(new[] { TestData.File("grey.dcm"), TestData.File("rgb.dcm") }, list.Select(i => i.FileName));
            Assert.True(list[0].Id > 0 && list[0].Id < list[1].Id);
            var it = list[0];
            Assert.Equal(it.Id + 1, it.Index);
            Assert.Equal(new DateTime(1960, 1, 2), it.Birthday);
            Assert.Equal(new DateTime(2026, 12, 14), it.StudyDate);
            Assert.Equal(new[] { acc, "ZHANG^SAN", "P001", "M", "XA" }, new[] { it.Accno, it.Name, it.PatientId, it.Gender, it.Modaility });
            Assert.NotEqual(list[0].Uuid, list[1].Uuid);
        }
    }
}
