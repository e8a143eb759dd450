/*
 * Declares an MSTest test class that holds no tests, so nothing runs.
 */
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace EntityFrameWorkTests
{
    [TestClass]
    public class DataTypeTests
    {
    }
}
