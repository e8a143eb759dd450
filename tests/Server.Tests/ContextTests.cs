/*
 * Checks AppDbContext's save behaviour directly against the database. A removed row is kept as a
 * soft delete, replacing the GlobalFilter with one that has no customer stops stamping the scope
 * onto new rows, and saving on a thread whose synchronization context never runs posts still
 * returns. NewCustomer saves a customer and returns its UID. NewSetting saves a current version
 * and adds a setting under it, but leaves that setting unsaved for the caller.
 */
using System;
using System.Linq;
using System.Threading;
using BimlFlex.Data;
using BimlFlex.Data.Context;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Server.Tests
{
    /// <summary>The save rules of AppDbContext (scope stamping, soft delete) against the database of .ci/database.</summary>
    [TestClass]
    public class ContextTests
    {
        static Guid NewCustomer(AppDbContext db)
        {
            var customer = new Customer { Name = "Context", IsActive = true };
            db.Customers.Add(customer);
            db.SaveChanges();
            return customer.UID;
        }

        static Setting NewSetting(AppDbContext db, Guid customer)
        {
            // The version is saved first so its UID exists for the setting. The setting is only
            // added, so the caller's save writes it.
            var version = db.Versions.Add(new BimlFlex.Data.Version { Name = "V", CustomerUID = customer, IsCurrent = true, EffectiveFromDate = DateTime.Today });
            db.SaveChanges();
            return db.Settings.Add(new Setting { SettingKey = "K", SettingValue = "V", CustomerUID = customer, VersionUID = version.UID });
        }

        [TestMethod]
        public void ARowRemovedAndSavedWithATokenIsKeptAsSoftDeleted()
        {
            using (var db = new AppDbContext())
            {
                var setting = NewSetting(db, NewCustomer(db));
                // This first save creates the row, so the removal that follows deletes an existing
                // row.
                db.SaveChangesAsync(CancellationToken.None).Wait();
                db.Settings.Remove(setting);
                db.SaveChangesAsync(CancellationToken.None).Wait();

                // A fresh context reads the row from the database rather than this context's
                // tracked entity. The row still exists, with IsDeleted set to true.
                Assert.AreEqual(true, new AppDbContext().Settings.Single(s => s.UID == setting.UID).IsDeleted);
            }
        }

        [TestMethod]
        public void AScopeReplacedByOneWithoutCustomerNoLongerStampsRows()
        {
            using (var db = new AppDbContext())
            {
                var mine = NewCustomer(db);
                // A scope with a customer is set and then replaced by an empty one. The setting
                // created for mine must keep mine, not the replaced scope's customer.
                db.globalFilter = new GlobalFilter { customer = NewCustomer(db) };
                db.globalFilter = new GlobalFilter();
                var setting = NewSetting(db, mine);
                db.SaveChanges();

                Assert.AreEqual(mine, new AppDbContext().Settings.Single(s => s.UID == setting.UID).CustomerUID);
            }
        }

        /// <summary>A thread's context that never runs what is posted to it, as a UI thread blocked in a wait.</summary>
        class BlockedContext : SynchronizationContext
        {
            /// <summary>
            /// Posted callbacks are dropped, so any save that continues through this context would
            /// never finish.
            /// </summary>
            public override void Post(SendOrPostCallback d, object state) { }
        }

        [TestMethod]
        public void SavingOnAThreadWithABlockedSynchronizationContextReturns()
        {
            // The thread is a background thread so a hang cannot keep the test process alive. Join
            // allows it 20 seconds.
            var saver = new Thread(() =>
            {
                SynchronizationContext.SetSynchronizationContext(new BlockedContext());
                using (var db = new AppDbContext())
                    NewCustomer(db);
            }) { IsBackground = true };
            saver.Start();
            Assert.IsTrue(saver.Join(20000), "SaveChanges returned");
        }
    }
}
