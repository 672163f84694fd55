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
            this.Database.EnsureCreated();
        }

        /// <summary>
        /// @
        /// </summary>
        public DbSet<LogRow> Log { get; set; }

        /// <summary>
        /// FbNt@C
        /// </summary>
        public DbSet<CheckFileRow> CheckFile { get; set; }

        /// <summary>
        /// FbNɗp
        /// </summary>
        public DbSet<CheckInfoRow> CheckInfo { get; set; }

        protected override void OnConfiguring(DbContextOptionsBuilder optionsBuilder)
        {
            var filePath = DataBaseUtil.GetFilePath();
            var conStr = new StringBuilder("Data Source=");
            conStr.Append(filePath);

            optionsBuilder.UseSqlite(conStr.ToString());
        }

        /// <summary>
        /// ɕ֌W֐ݒ肷
        /// </summary>
        /// <param name="modelBuilder"></param>
        protected override void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<CheckFileRow>().HasKey(p => new { p.CheckDate, p.FilePath });
        }
    }
}
