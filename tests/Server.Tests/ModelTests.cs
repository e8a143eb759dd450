/*
 * Unit checks that need no database: FindPaths over a three-entity chain, the name formats of
 * ImportRequest, and how RegisterODataProcedures configures operations from controller actions.
 * ProceduresController exists only so that registration finds it in this test assembly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Http;
using System.Web.OData.Builder;
using BimlFlex.Data;
using BimlFlex.Data.Model;
using Microsoft.AspNet.OData;
using Microsoft.AspNet.OData.Builder;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Server.Tests
{
    /// <summary>The rules of the schema model, the name formats of imports and the OData procedure registration.</summary>
    [TestClass]
    public class ModelTests
    {
        [TestMethod]
        public void PathsAreFoundAgainAfterAnEnumerationStoppedEarly()
        {
            // Builds the chain a to b to c. Each pair gets an association named by joining the two
            // names, with roles equal to the entity names, and the source entity gets a navigation
            // to the target.
            var schema = new Schema { Associations = new AssociativeArray<Association>() };
            schema.Entities = new[] { "a", "b", "c" }.ToAssociativeArray(n => n, n => new Entity { Name = n, Navigations = new AssociativeArray<Navigation>() });
            foreach (var (from, to) in new[] { ("a", "b"), ("b", "c") })
            {
                schema.Associations.Add(from + to, new Association { Name = from + to, Ends = new[] { new End { Entity = from, Role = from }, new End { Entity = to, Role = to } } });
                schema.Entities[from].Navigations.Add(to, new Navigation { Name = to, Association = from + to, FromRole = from, ToRole = to });
            }

            // Any() starts the enumeration and stops after the first path. Single then enumerates
            // again and must still find exactly that one path.
            var paths = schema.FindPaths(schema.Entities["a"], schema.Entities["c"]);
            Assert.IsTrue(paths.Any());
            // The hops come back last first, so b-c is listed before a-b.
            Assert.AreEqual("b-c a-b", string.Join(" ", paths.Single().Select(hop => hop.FromEntity.Name + "-" + hop.ToEntity.Name)));
        }

        [TestMethod]
        public void NamesFormatAndANameWithoutAsciiLettersFormatsEmpty()
        {
            var request = new ImportRequest();
            // Upper and Camel split the name at the underscore. A name made only of symbols, with
            // no ASCII letters, gives empty text in every listed format.
            Assert.AreEqual("CUSTOMER_ID", request.GetFormattedName(ImportRequest.NameFormatType.Upper, "customer_id"));
            Assert.AreEqual("customerId", request.GetFormattedName(ImportRequest.NameFormatType.Camel, "customer_id"));
            foreach (var format in new[] { ImportRequest.NameFormatType.Upper, ImportRequest.NameFormatType.Lower, ImportRequest.NameFormatType.Proper, ImportRequest.NameFormatType.Proper_Case, ImportRequest.NameFormatType.Camel })
                Assert.AreEqual("", request.GetFormattedName(format, "$$$"), format.ToString());
        }

        /// <summary>A controller whose procedures return and take arrays and collections.</summary>
        public class ProceduresController : ODataController
        {
            /// <summary>
            /// The action bodies are never run. Only their return and parameter types matter to the
            /// registration.
            /// </summary>
            public IQueryable<Customer> Get() => null;
            [HttpGet] public IQueryable<Customer> Active() => null;
            [HttpGet] public Customer[] Listed() => null;
            [HttpPost] public void Merge(Guid[] uids) { }
        }

        [TestMethod]
        public void ProceduresAreTypedByTheElementsOfArraysAndCollections()
        {
            // The Customers entity set is configured first so that operations returning Customer
            // can be bound to it as their navigation source.
            var builder = new ODataConventionModelBuilder();
            builder.EntitySet<Customer>("Customers");
            builder.RegisterODataProcedures(typeof(ProceduresController).Assembly);
            OperationConfiguration Operation(string name) => builder.Operations.Single(o => o.Name == name);
            // Casts to the collection configuration and returns its element's CLR type. The cast
            // throws if the type is not a collection.
            Type ElementType(IEdmTypeConfiguration type) => ((CollectionTypeConfiguration)type).ElementType.ClrType;

            // Both the IQueryable action and the array action must be bound to Customers. The
            // array return and the Guid array parameter must be typed by their element types,
            // Customer and Guid.
            Assert.AreEqual("Customers", Operation("Active").NavigationSource?.Name);
            Assert.AreEqual("Customers", Operation("Listed").NavigationSource?.Name);
            Assert.AreEqual(typeof(Customer), ElementType(Operation("Listed").ReturnType));
            Assert.AreEqual(typeof(Guid), ElementType(Operation("Merge").Parameters.Single(p => p.Name == "uids").TypeConfiguration));
        }
    }
}
