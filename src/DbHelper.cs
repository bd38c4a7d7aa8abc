/*
 * Wraps MySQL access for the application. Each public method builds one parameterized command,
 * runs it through a MySqlDataAdapter on a single static connection, and turns the result or any
 * exception into a plain return value. The constructor loads FileConfig and stores its connection
 * string in a static field, and the Conn property uses that field to open the shared connection on
 * first use, so a DbHelper must be constructed before any query runs. Users are stored with salted
 * PBKDF2 hashes that Login checks, and older plaintext rows are still accepted. Items and combox
 * rows follow the same pattern of lookup, listing by a comma-separated class field, insert, rename
 * and reclass.
 */
using MySql.Data.MySqlClient;
using System;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.IO;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace com.soltalin.medical.jalvelor
{
    public class DbHelper
    {
        /// <summary>
        /// Shared by all instances. Each constructor call overwrites it, but a connection that
        /// already exists keeps the string it was created with.
        /// </summary>
        private static String connStr;
        /// <summary>
        /// One connection for the whole process. Conn creates it lazily and nothing here closes it.
        /// </summary>
        private static MySqlConnection conn;

        public DbHelper()
        {
            // The configuration is loaded before ConnStr is read, so the static string is set
            // before Conn is first used.
            FileConfig.Load();
            connStr = FileConfig.Instance.ConnStr;
        }
        


        /// <summary>
        /// Returns the tb_cstore rows for one accession number as DicomListItem objects. On a
        /// database error the assertion fires in debug builds, and the caller gets an empty or
        /// partial list.
        /// </summary>
        public DicomList getDicomListByAccno(string Accno) {
            string sql = "SELECT * FROM tb_cstore where accnumber=@accno order by id desc";
            var cmd = new MySqlCommand(sql);
            cmd.Parameters.AddWithValue("@accno", Accno); 
            var ds = new DataSet();
            var dictList = new DicomList(); 
            try
            {
                cmd.Connection = Conn;
                var sda = new MySqlDataAdapter(cmd);
                sda.Fill(ds);
                DataTable dt = ds.Tables[0];

                // The query sorts by id descending and this loop walks the rows backwards, so the
                // list ends in ascending id order. For ids 7, 5, 3 returned in that order, items
                // are added as 3, 5, 7.
                for (int i = (dt.Rows.Count) - 1; i >= 0; i--)
                {
                   
                    var item = new DicomListItem();
                    // The pattern checks leave the item's default value when a column is NULL
                    // (DBNull) or of another type. String columns use as, which yields null in the
                    // same cases.
                    if (dt.Rows[i]["id"] is long id)
                    {
                        item.Id = id;
                    }
                    item.Accno = dt.Rows[i]["accnumber"] as string;
                    if (dt.Rows[i]["birthday"] is DateTime birthday)
                    {
                        item.Birthday = birthday;
                    } 
                    item.FileName = dt.Rows[i]["filename"] as string;
                    item.Gender = dt.Rows[i]["gender"] as string;
                    item.Modaility = dt.Rows[i]["modaility"] as string;
                    item.Name = dt.Rows[i]["patname"] as string;
                    item.PatientId = dt.Rows[i]["patid"] as string;
                    if (dt.Rows[i]["studydate"] is DateTime studydate)
                    {
                        item.StudyDate = studydate;
                    }
                    item.Uuid = dt.Rows[i]["uuid"] as string;
                    if (dt.Rows[i]["curindex"] is long curindex)
                    {
                        item.Index = curindex;
                    }
                    dictList.Add(item);
                }
            }
            catch (Exception e)
            {
                // Debug.Assert is compiled out of release builds, so there the error is swallowed
                // and the caller only sees a shorter list. Every method below handles errors the
                // same way.
                Debug.Assert(false, e.Message);
            }

            return dictList;
        }

        /// <summary>
        /// Returns the working directory from the process's StartInfo. When that is empty, it
        /// returns the directory of the executing assembly, taken from its CodeBase URI.
        /// </summary>
        public static string GetStartDirectory()
        {
            string path = Process.GetCurrentProcess().StartInfo.WorkingDirectory;
            if (string.IsNullOrEmpty(path))
            { 
                path = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().GetName().CodeBase);

                path = path.Substring(6);

            }

            return path;
        }

        /// <summary>
        /// Creates the shared connection on first access and reopens it whenever it is not Open, so
        /// every method gets an open connection. connStr must already be set by the constructor.
        /// </summary>
        private static MySqlConnection Conn
        {
            get
            {
                if (conn == null)
                {

                    conn = new MySqlConnection(connStr);
                }

                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                }

                return conn;
            }
        }

        /// <summary>
        /// Inserts a user row with the password stored as a salted hash. Returns false without
        /// querying when idtext is not a 32-bit integer, and false when the insert throws.
        /// </summary>
        public bool Adduser(String idtext, String name, String rank, String pw)//进Form 3，添加用户
        {

            if (!Int32.TryParse(idtext, out Int32 id2))//转为MySql类型
                return false;
            // No column list is given, so the users table's columns must be in the order id, name,
            // rank, password for the values to land correctly.
            const String sql = "insert into users values (@id,@name,@rank,@pw)";
            var cmd = new MySqlCommand(sql);
            cmd.Parameters.AddWithValue("@id", id2);
            cmd.Parameters.AddWithValue("@rank", rank);
            cmd.Parameters.AddWithValue("@name", name);
            cmd.Parameters.AddWithValue("@pw", HashPassword(pw));
            var ds = new DataSet();
            try
            {
                cmd.Connection = Conn;
                var sda = new MySqlDataAdapter(cmd);
                // Fill runs the non-query statement and no result set comes back, so true only
                // means no exception was thrown.
                sda.Fill(ds);
                return true;
            }
            catch (Exception exception)
            {
                Debug.Assert(false, exception.Message);
            }

            return false;
        }
        /// <summary>
        /// Deletes every items row with this name. Returns true even when no row matched, and false
        /// only on an exception.
        /// </summary>
        public bool Itemdel(string name) //项目Form 3 删除条目
        {
            const string sql = "delete from items where name = @name";
            var cmd = new MySqlCommand(sql);
            cmd.Parameters.AddWithValue("@name", name);
            var ds = new DataSet();
            try
            {
                cmd.Connection = Conn;
                var sda = new MySqlDataAdapter(cmd);
                sda.Fill(ds);
                return true;
            }
            catch (Exception exception)
            {
                Debug.Assert(false, exception.Message);
            }

            return false;
        }
        /// <summary>
        /// Returns true at the first password row that matches. An unknown user, a wrong password
        /// and a database error all give false.
        /// </summary>
        public bool Login( String user , String pw )//用户Login
        {
            // The password is checked against each stored hash of that name.
            const string sql = "SELECT password FROM users where name= @name";
            var cmd = new MySqlCommand(sql);
            cmd.Parameters.AddWithValue("@name", user);
            var ds = new DataSet();
            try
            {
                cmd.Connection = Conn;
                var sda = new MySqlDataAdapter(cmd);
                sda.Fill(ds);
                DataTable dt = ds.Tables[0];
                foreach (DataRow dr in dt.Rows)
                {
                    // A DBNull password column becomes null through as, and CheckPassword then
                    // decodes it as an empty stored value.
                    if (CheckPassword(pw, dr["password"] as string))
                    {
                        return true;
                    }
                }
            }
            catch (Exception exception)
            {
                Debug.Assert(false, exception.Message);
            }

            return false;
        }
        /// <summary>
        /// 密码加盐散列（PBKDF2-SHA256）：16字节盐和32字节散列，Base64共64个字符
        /// </summary>
        private static string HashPassword(string pw)
        {
            // A fresh random salt on each call means the same password produces a different string
            // every time, so hashes can only be compared through CheckPassword.
            byte[] salt = new byte[16];
            using (var rng = new RNGCryptoServiceProvider())
            {
                rng.GetBytes(salt);
            }
            // The salt comes first and the hash second. CheckPassword splits the decoded 48 bytes
            // with Take(16) and Skip(16) using the same layout.
            return Convert.ToBase64String(salt.Concat(DeriveHash(pw, salt)).ToArray());
        }

        private static byte[] DeriveHash(string pw, byte[] salt)
        {
            // The iteration count, algorithm and output length must stay as they are.
            // CheckPassword re-derives with these same values, so stored hashes would stop
            // matching if any of them changed.
            using (var kdf = new Rfc2898DeriveBytes(pw, salt, 100000, HashAlgorithmName.SHA256))
            {
                return kdf.GetBytes(32);
            }
        }

        /// <summary>
        /// 校验密码；加盐散列之前写入的行保存的是密码原文，按原文比较
        /// </summary>
        private static bool CheckPassword(string pw, string stored)
        {
            // Decoding fails with FormatException for text that is not Base64, which leaves bytes
            // null so the value is compared as plaintext.
            byte[] bytes = null;
            try
            {
                bytes = Convert.FromBase64String(stored ?? "");
            }
            catch (FormatException)
            {
            }
            // Only a decode of exactly 48 bytes (64 Base64 characters) is treated as salt plus
            // hash. A null stored value decodes to zero bytes and falls through to pw == null. A
            // plaintext password that happens to be 64 valid Base64 characters would be checked as
            // a hash.
            if (bytes == null || bytes.Length != 48)
            {
                return pw == stored;
            }
            // Re-derives the hash using the first 16 bytes as salt and compares it byte by byte
            // with the last 32.
            return DeriveHash(pw ?? "", bytes.Take(16).ToArray()).SequenceEqual(bytes.Skip(16));
        }
        /// <summary>
        /// Returns the id of the first items row with this name and sets msg to success. Callers
        /// tell a match apart by msg being success or the result being -1.
        /// </summary>
        public int Class_id(string name, out string msg ) //项目Form 3.1 inputdialog查重复能找到类
        {
            const string sql = "SELECT  id FROM items where name = @name limit 1 ";
            var cmd = new MySqlCommand(sql);
            cmd.Parameters.AddWithValue("@name", name);
            var ds = new DataSet();
            DataTable dt = new DataTable ();
            try
            {
                cmd.Connection = Conn;
                var sda = new MySqlDataAdapter(cmd);
                sda.Fill(ds);
                dt = ds.Tables[0];
                 
                msg = "";

                if (dt.Rows.Count > 0) 
                {
                    msg = "success";
                }
                // This line is reached even when no row came back. The resulting
                // IndexOutOfRangeException is what turns a missing name into -1, with msg holding
                // the exception's message.
                DataRow dr = dt.Rows[0];
                // The cast requires the id column to arrive as a boxed int. Any other type throws
                // and also yields -1.
                return (int)dr["id"];
            }
            catch (Exception exception)
            {   
                msg = exception.Message;
                return -1;
            }
        }
        /// <summary>
        /// Performs the same lookup as Class_id against the item column of combox, with the same -1
        /// and msg rules.
        /// </summary>
        public int Class_id2(string name, out string msg)
        {
            const string sql = "SELECT  id FROM combox where item = @name limit 1 ";
            var cmd = new MySqlCommand(sql);
            cmd.Parameters.AddWithValue("@name", name);
            var ds = new DataSet();
            DataTable dt = new DataTable();
            try
            {
                cmd.Connection = Conn;
                var sda = new MySqlDataAdapter(cmd);
                sda.Fill(ds);
                dt = ds.Tables[0];

                msg = "";

                if (dt.Rows.Count > 0)
                {
                    msg = "success";
                }
                DataRow dr = dt.Rows[0];
                return (int)dr["id"];
            }
            catch (Exception exception)
            {
                msg = exception.Message;
                return -1;
            }
        }

        /// <summary>
        /// Lists items whose class field, a comma-separated list of ids, contains class_id as a
        /// whole entry. For class_id 3 the four conditions match 3,5, then 1,3,5, then 1,3, and
        /// exactly 3, but not 13 or 31.
        /// </summary>
        public DataTable Itemslist(string class_id ) //项目Form 3.2  按class列出对应条目
        {
            
            string sql = "SELECT  id,name,type,class  FROM items where class like @classStart or class like @classMid or class like @classEnd or class = @classId order by id; "; //主程序用

            var cmd = new MySqlCommand(sql);
            cmd.Parameters.AddWithValue("@classStart", class_id + ",%");
            cmd.Parameters.AddWithValue("@classMid", "%," + class_id + ",%");
            cmd.Parameters.AddWithValue("@classEnd", "%," + class_id);
            // The ?? only guards the exact match. In the LIKE patterns a null class_id
            // concatenates as an empty string, giving ,% and %,%.
            cmd.Parameters.AddWithValue("@classId", class_id ?? "");
            var ds = new DataSet();
            var dt = new DataTable();
            try
            {
                cmd.Connection = Conn;
                var sda = new MySqlDataAdapter(cmd);
                sda.Fill(ds);
                dt = ds.Tables[0];
                return dt;
            }
            catch (Exception exception)
            {
                // On error an empty DataTable is returned, so in release builds callers cannot
                // tell a failure from a query with no matches.
                Debug.Assert(false, exception.Message);
                return dt;
            }
        }
        /// <summary>
        /// Applies the same class-list matching as Itemslist to combox rows and returns id, class
        /// and item.
        /// </summary>
        public DataTable Itemslist2(string class_id)
        {

            string sql = "SELECT  id,class,item  FROM combox where class like @classStart or class like @classMid or class like @classEnd or class = @classId order by id; "; //主程序用

            var cmd = new MySqlCommand(sql);
            cmd.Parameters.AddWithValue("@classStart", class_id + ",%");
            cmd.Parameters.AddWithValue("@classMid", "%," + class_id + ",%");
            cmd.Parameters.AddWithValue("@classEnd", "%," + class_id);
            cmd.Parameters.AddWithValue("@classId", class_id ?? "");
            var ds = new DataSet();
            var dt = new DataTable();
            try
            {
                cmd.Connection = Conn;
                var sda = new MySqlDataAdapter(cmd);
                sda.Fill(ds);
                dt = ds.Tables[0];
                return dt;
            }
            catch (Exception exception)
            {
                Debug.Assert(false, exception.Message);
                return dt;
            }
        }
        public bool Itemadd(string name , string class_id ) //项目Form 3.3 添加条目
        {
            // The type and item_table are always box and t1. class_id is stored as given, so a
            // comma-separated list places the item under several classes for Itemslist.
            const string sql = "insert into items (name,type,class,item_table) values (@name,'box',@class_id,'t1');";
            var cmd = new MySqlCommand(sql);
            cmd.Parameters.AddWithValue("@name", name);
            cmd.Parameters.AddWithValue("@class_id", class_id);
            var ds = new DataSet();
            try
            {
                cmd.Connection = Conn;
                var sda = new MySqlDataAdapter(cmd);
                sda.Fill(ds);
                return true;
            }
            catch (Exception exception)
            {
                Debug.Assert(false, exception.Message);
                return false;
            }
        }
        /// <summary>
        /// Adds a combox entry with the given text and class value. Returns false only when the
        /// insert throws.
        /// </summary>
        public bool Itemadd2(string name, string class_id)
        {
            const string sql = "insert into combox (item,class) values (@name,@class_id);";
            var cmd = new MySqlCommand(sql);
            cmd.Parameters.AddWithValue("@name", name);
            cmd.Parameters.AddWithValue("@class_id", class_id);
            var ds = new DataSet();
            try
            {
                cmd.Connection = Conn;
                var sda = new MySqlDataAdapter(cmd);
                sda.Fill(ds);
                return true;
            }
            catch (Exception exception)
            {
                Debug.Assert(false, exception.Message);
                return false;
            }
        }
        /// <summary>
        /// True when at least one items row has exactly this name. A database error also returns
        /// false, the same as no match.
        /// </summary>
        public bool Haveitem(string name )//项目Form4+ ，以及他们copy进去时职工sql检查重名..快捷检查是否有重名项目
        {
            const string sql = "select name from items where name =@name";
            var cmd = new MySqlCommand(sql);
            cmd.Parameters.AddWithValue("@name", name);
            var ds = new DataSet();
            try
            {
                cmd.Connection = Conn;
                var sda = new MySqlDataAdapter(cmd);
                sda.Fill(ds);
                DataTable dt = ds.Tables[0];
                if (dt.Rows.Count > 0)
                {
                    return true;
                }
            }
            catch (Exception exception)
            {
                Debug.Assert(false, exception.Message);
            }

            return false;
        }
        /// <summary>
        /// Checks the name against combox.item, with the same false result for both no match and an
        /// error.
        /// </summary>
        public bool Haveitem2(string name)
        {
            const string sql = "select item from combox where item =@name";
            var cmd = new MySqlCommand(sql);
            cmd.Parameters.AddWithValue("@name", name);
            var ds = new DataSet();
            try
            {
                cmd.Connection = Conn;
                var sda = new MySqlDataAdapter(cmd);
                sda.Fill(ds);
                DataTable dt = ds.Tables[0];
                if (dt.Rows.Count > 0)
                {
                    return true;
                }
            }
            catch (Exception exception)
            {
                Debug.Assert(false, exception.Message);
            }

            return false;
        }

        /// <summary>
        /// Returns the largest items id, or 0 on error. An empty table gives NULL for max(id), the
        /// cast then throws, and 0 comes back in that case as well.
        /// </summary>
        public int Item_maxid()
        {
            const string sql = "select max(id) from items";
            var cmd = new MySqlCommand(sql);
            var ds = new DataSet();
            try
            {
                cmd.Connection = Conn;
                var sda = new MySqlDataAdapter(cmd);
                sda.Fill(ds);
                DataTable dt = ds.Tables[0];
                DataRow re = dt.Rows[0];
                // Without an alias the result column is named after the expression itself, so it
                // is read as max(id).
                return (int)re["max(id)"];
            }
            catch (Exception exception)
            {
                Debug.Assert(false, exception.Message);
            }

            return 0;
        }
        
        /// <summary>
        /// Returns the class string of the item with this id, or the literal text false when no row
        /// exists or the query fails. A NULL class comes back as an empty string through
        /// DBNull.ToString.
        /// </summary>
        public  string Item_class(int id ) //项目Form3.4 右键  ，分类列出属于父项目的具有该属性的id
        {
            const string sql = "select class from items where id=@id";
            var cmd = new MySqlCommand(sql);
            cmd.Parameters.AddWithValue("@id", id);
            var ds = new DataSet();
            try
            {
                cmd.Connection = Conn;
                var sda = new MySqlDataAdapter(cmd);
                sda.Fill(ds);
                DataTable dt = ds.Tables[0];
                DataRow re = dt.Rows[0];
                return re["class"].ToString();
            }
            catch (Exception exception)
            {
                Debug.Assert(false, exception.Message);
            }

            return "false"; 
        }
        /// <summary>
        /// Works the same as Item_class, for a combox row.
        /// </summary>
        public string Item_class2(int id)
        {
            const string sql = "select class from combox where id=@id";
            var cmd = new MySqlCommand(sql);
            cmd.Parameters.AddWithValue("@id", id);
            var ds = new DataSet();
            try
            {
                cmd.Connection = Conn;
                var sda = new MySqlDataAdapter(cmd);
                sda.Fill(ds);
                DataTable dt = ds.Tables[0];
                DataRow re = dt.Rows[0];
                return re["class"].ToString();
            }
            catch (Exception exception)
            {
                Debug.Assert(false, exception.Message);
            }

            return "false";
        }
        /// <summary>
        /// Renames the item with this id. true means no exception was thrown, not that a row
        /// changed, so an unknown id also returns true.
        /// </summary>
        public bool Itemrename(int id, String newname)
        {
            const string sql = "update items set name=@newname where id= @id";
            var cmd = new MySqlCommand(sql);
            cmd.Parameters.AddWithValue("@newname", newname);
            cmd.Parameters.AddWithValue("@id", id);
            var ds = new DataSet();
            try
            {
                cmd.Connection = Conn;
                var sda = new MySqlDataAdapter(cmd);
                sda.Fill(ds);
                return true;
            }
            catch (Exception exception)
            {
                Debug.Assert(false, exception.Message);
            }

            return false;
        }
        /// <summary>
        /// Renames a combox entry under the same result rule as Itemrename.
        /// </summary>
        public bool Itemrename2(int id, String newname)
        {
            const string sql = "update combox set item=@newname where id= @id";
            var cmd = new MySqlCommand(sql);
            cmd.Parameters.AddWithValue("@newname", newname);
            cmd.Parameters.AddWithValue("@id", id);
            var ds = new DataSet();
            try
            {
                cmd.Connection = Conn;
                var sda = new MySqlDataAdapter(cmd);
                sda.Fill(ds);
                return true;
            }
            catch (Exception exception)
            {
                Debug.Assert(false, exception.Message);
            }

            return false;
        }
        /// <summary>
        /// Returns the item text of combox rows whose class equals id exactly. Unlike Itemslist2,
        /// it does not match ids inside a comma-separated class list. An error yields an empty
        /// table.
        /// </summary>
        public DataTable Comboxfind2(int id)
        {

            string sql = "select item from combox where class= @id"; //主程序用

            var cmd = new MySqlCommand(sql);
            cmd.Parameters.AddWithValue("@id", id);
            var ds = new DataSet();
            var dt = new DataTable();
            try
            {
                cmd.Connection = Conn;
                var sda = new MySqlDataAdapter(cmd);
                sda.Fill(ds);
                dt = ds.Tables[0];
                return dt;
            }
            catch (Exception exception)
            {
                Debug.Assert(false, exception.Message);
                return dt;
            }
        }

        /// <summary>
        /// Replaces the item's whole class value, so to add or remove one class id the caller must
        /// pass the full new list.
        /// </summary>
        public bool Itemreclass(int id, String newclass)
        {
            const string sql = "update items set class=@newclass where id= @id";
            var cmd = new MySqlCommand(sql);
            cmd.Parameters.AddWithValue("@newclass", newclass);
            cmd.Parameters.AddWithValue("@id", id);
            var ds = new DataSet();
            try
            {
                cmd.Connection = Conn;
                var sda = new MySqlDataAdapter(cmd);
                sda.Fill(ds);
                return true;
            }
            catch (Exception exception)
            {
                Debug.Assert(false, exception.Message);
            }

            return false;
        }
        /// <summary>
        /// Replaces the class value of a combox row in the same way as Itemreclass.
        /// </summary>
        public bool Itemreclass2(int id, String newclass)
        {
            const string sql = "update combox set class=@newclass where id= @id";
            var cmd = new MySqlCommand(sql);
            cmd.Parameters.AddWithValue("@newclass", newclass);
            cmd.Parameters.AddWithValue("@id", id);
            var ds = new DataSet();
            try
            {
                cmd.Connection = Conn;
                var sda = new MySqlDataAdapter(cmd);
                sda.Fill(ds);
                return true;
            }
            catch (Exception exception)
            {
                Debug.Assert(false, exception.Message);
            }

            return false;
        }
    }
}
