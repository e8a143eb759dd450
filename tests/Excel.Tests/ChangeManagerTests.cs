/*
 * Checks how ChangeManager merges registrations for one UID. A row added and then edited stays
 * only an addition, and deleting it afterwards leaves nothing to publish. A stored row that is
 * edited and then deleted keeps only the deletion. Each test builds its own manager, so no state
 * passes between them.
 */
using BimlFlexExcel.Managers;

using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace ExcelTests
{
    [TestClass]
    public class ChangeManagerTests
    {
        [TestMethod]
        public void ARowAddedThenEditedStaysAnAdditionAndAddedThenDeletedIsForgotten()
        {
            var changes = new ChangeManager(null);
            changes.RegisterAddedUid("A");
            changes.RegisterChangedUid("A");

            CollectionAssert.AreEqual(new[] { "A" }, new System.Collections.Generic.List<string>(changes.AddedUids));
            Assert.AreEqual(0, new System.Collections.Generic.List<string>(changes.ChangedUids).Count);
            // A UID that was only ever added gives false here. It leaves the pending lists as
            // well, which is why HasUnpublishedChanges is false afterwards.
            Assert.IsFalse(changes.RegisterDeletedUid("A"), "never published, nothing to delete");
            Assert.IsFalse(changes.HasUnpublishedChanges);
        }

        [TestMethod]
        public void AStoredRowEditedThenDeletedIsPublishedAsADeletionOnly()
        {
            var changes = new ChangeManager(null);
            changes.RegisterChangedUid("B");

            // B was never registered as added, so it counts as stored: the deletion returns true,
            // replaces the pending change, and leaves something to publish.
            Assert.IsTrue(changes.RegisterDeletedUid("B"));
            Assert.AreEqual(0, new System.Collections.Generic.List<string>(changes.ChangedUids).Count);
            Assert.IsTrue(changes.HasUnpublishedChanges);
        }
    }
}
