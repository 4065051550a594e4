/*
 * Stores a single SHA-256 password hash in an XML file in the application data folder. The account
 * table is read lazily into a static dataset on first access. CheckPassword hashes the input and
 * compares it with the first row. SetPassword replaces the table contents with one new hash and
 * writes the file. Both go through AccountTable, which ensures the static dataset exists before it
 * is read or written.
 */
using System;
using System.Data;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using fensaRex.ShokiShuuchuuJissekiKanri.common;

namespace fensaRex.ShokiShuuchuuJissekiKanri.Data
{
    /// <summary>
    /// 端末のパスワード（SHA-256 のハッシュ）。settings.xml と同じフォルダの account.xml。
    /// 行がなければ初回起動。
    /// </summary>
    public partial class AccountDataSet : DataSet
    {
        public AccountDataSet()
        {
            DataSetName = "AccountDataSet";
            Tables.Add(new AccountDataTable());
        }

        public AccountDataTable Account { get { return (AccountDataTable)Tables["Account"]; } }

        /// <summary>
        /// Loaded dataset shared by all static members; it stays null until AccountTable first
        /// runs.
        /// </summary>
        static AccountDataSet current;

        static string FilePath
        {
            get { return Path.Combine(Dir.AppDataPath, "account.xml"); }
        }

        /// <summary>アカウント（初めて使うときに読み込む）</summary>
        public static AccountDataTable AccountTable
        {
            get
            {
                if (current == null)
                {
                    var ds = new AccountDataSet();
                    SettingDataSet.ReadXmlIfExists(ds, FilePath);
                    current = ds;
                }
                return current.Account;
            }
        }

        static string GetHash(string password)
        {
            using (var sha = SHA256.Create())
            {
                // Null is hashed as the empty string, so a null password and an empty password
                // produce the same hash.
                var hash = sha.ComputeHash(Encoding.UTF8.GetBytes(password ?? ""));
                // BitConverter gives upper-case byte pairs joined by dashes, such as "AB-CD-...";
                // removing the dashes leaves 64 upper-case hex characters, the form that is stored
                // and compared.
                return BitConverter.ToString(hash).Replace("-", "");
            }
        }

        /// <summary>パスワードが登録されたものと一致するか</summary>
        public static bool CheckPassword(string password)
        {
            var table = AccountTable;
            // Returns false when no row exists. Only the first row is compared, using an ordinal
            // string match.
            return table.Count > 0 && table[0].PasswordHash == GetHash(password);
        }

        /// <summary>パスワードのハッシュを登録して保存する</summary>
        public static void SetPassword(string password)
        {
            var table = AccountTable;
            // Clearing first keeps the table at exactly one row, the one CheckPassword reads.
            table.Clear();
            table.AddAccountRow(GetHash(password));
            Dir.CreateDirectoryR(Dir.AppDataPath);
            // current is non-null here because reading AccountTable above loads it.
            current.WriteXml(FilePath);
        }

        public class AccountDataTable : TypedTableBase<AccountRow>
        {
            public AccountDataTable()
            {
                TableName = "Account";
                Columns.Add("PasswordHash", typeof(string));
            }

            public int Count { get { return Rows.Count; } }
            public AccountRow this[int index] { get { return (AccountRow)Rows[index]; } }

            public AccountRow AddAccountRow(string PasswordHash)
            {
                // The cast holds because the NewRowFromBuilder override makes NewRow return an
                // AccountRow.
                var row = (AccountRow)NewRow();
                row.PasswordHash = PasswordHash;
                Rows.Add(row);
                return row;
            }

            protected override DataTable CreateInstance() { return new AccountDataTable(); }
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new AccountRow(builder); }
            protected override Type GetRowType() { return typeof(AccountRow); }
        }

        public class AccountRow : DataRow
        {
            internal AccountRow(DataRowBuilder rb) : base(rb) { }

            public string PasswordHash { get { return (string)this["PasswordHash"]; } set { this["PasswordHash"] = value; } }
        }
    }
}
