/*
 * Entity Framework Core context over a SQLite file holding logs, checked files and the settings
 * used for checks. Each new instance makes sure the database exists, takes the file path from
 * DataBaseUtil when options are configured, and gives checked-file rows a two-part key.
 */
using FileUpdateCommon.Model.DataBase.Table;
using FileUpdateCommon.Util;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using System.Text;

namespace FileUpdateCommon.Model.DataBase
{
    public class DataBaseAccess : DbContext
    {
        public DataBaseAccess()
        {
            // Runs on every construction; it creates the schema only when the database is missing
            // and does not change an existing one.
            this.Database.EnsureCreated();
        }

        /// <summary>
        /// ログ
        /// </summary>
        public DbSet<LogRow> Log { get; set; }

        /// <summary>
        /// チェックしたファイル
        /// </summary>
        public DbSet<CheckFileRow> CheckFile { get; set; }

        /// <summary>
        /// チェックに用いた設定
        /// </summary>
        public DbSet<CheckInfoRow> CheckInfo { get; set; }

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            var filePath = DataBaseUtil.GetFilePath();
            var conStr = new StringBuilder("Data Source=");
            conStr.Append(filePath);

            // The connection string is only the path after Data Source=, so a path of data.db
            // gives Data Source=data.db.
            optionsBuilder.UseSqlite(conStr.ToString());
        }

        /// <summary>
        /// チェックしたファイルの主キー（チェック日時とファイルパス）を設定する
        /// </summary>
        /// <param name="modelBuilder"></param>
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            // A file can be stored once per check date; a second row with the same date and path
            // is rejected on save.
            modelBuilder.Entity<CheckFileRow>().HasKey(p => new { p.CheckDate, p.FilePath });
        }
    }
}
