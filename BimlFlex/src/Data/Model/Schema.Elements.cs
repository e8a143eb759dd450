/*
 * Models a schema of entities that hold properties and navigations, and of associations whose ends
 * carry roles, with extension methods that walk it. GetNavigationAssociation turns one navigation
 * into a hop by finding its association and matching the ends by role. FindPaths chains these hops
 * depth-first from one entity toward another, yielding each route it finds. It refuses any hop
 * into an entity that the current chain has already left.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace BimlFlex.Data.Model
{
    public class Entity
    {
        public string                              Name        { get; set; }
        public AssociativeArray<Property>          Properties  { get; set; }
        public AssociativeArray<Navigation>        Navigations { get; set; }
    }

    public class Property
    {
        public string   Name         { get; set; }
        public DataType DataType     { get; set; }
        public bool     Nullable     { get; set; }
        public bool     PrimaryKey   { get; set; }
        public int      MaxLength    { get; set; }
        public int      Precision    { get; set; }
        public int      Scale        { get; set; }
        public string   DefaultValue { get; set; }
        public bool     Generated    { get; set; }
        public bool     IsMeasure    { get; set; }
    }

    public class Navigation
    {
        public string Name        { get; set; }
        public string Association { get; set; }
        public string ToRole      { get; set; }
        public string FromRole    { get; set; }
    }

    public class Association
    {
        public string        Name  { get; set; }
        public IEnumerable<End> Ends { get; set; }

        public bool          Inactive { get; set; }
    }

    public class End
    {
        public string       Entity       { get; set; }
        public string[ ]    Properties   { get; set; }
        public string       Role         { get; set; }
        public Multiplicity Multiplicity { get; set; }
    }

    /// <summary>
    /// Holds one resolved hop, as built by GetNavigationAssociation. FindPaths returns its routes
    /// as arrays of these.
    /// </summary>
    public class NavigationAssociation
    {
        public Navigation  Navigation  { get; set; }
        public Association Association { get; set; }
        public Entity      FromEntity  { get; set; }
        public Entity      ToEntity    { get; set; }
        public End         FromEnd     { get; set; }
        public End         ToEnd       { get; set; }
    }

    public static class SchemaExtensions
    {
        public static NavigationAssociation GetNavigationAssociation(
            this Schema schema, Navigation navigation
        )
        {
            var association = schema.Associations[navigation.Association];

            // First throws InvalidOperationException when no end has the role named by FromRole or
            // ToRole, so a navigation whose roles don't match its association fails here.
            var ends = new
            {
                FromEnd = association.Ends.First(e => e.Role == navigation.FromRole),
                ToEnd   = association.Ends.First(e => e.Role == navigation.ToRole)
            };

            return new NavigationAssociation()
            {
                Navigation  = navigation,
                Association = association,
                FromEntity  = schema.Entities[ends.FromEnd.Entity],
                ToEntity    = schema.Entities[ends.ToEnd.Entity],
                FromEnd     = ends.FromEnd,
                ToEnd       = ends.ToEnd
            };
        }

        public static IEnumerable<NavigationAssociation[]> FindPaths(
            this Schema schema, Entity from, Entity to
        )
        {
            var stack = new Stack<NavigationAssociation>();

            // Recursive local iterator that shares one stack across every depth, so the stack
            // always holds the chain of hops from the start to the current entity.
            IEnumerable<NavigationAssociation[]> ProcessOutgoingNavigation(Entity fromEntity)
            {
                foreach (var nav in fromEntity.Navigations.Values)
                {
                    var hop = schema.GetNavigationAssociation(nav);
                    var toEntity = hop.ToEntity;

                    // The start entity counts as left only after the first hop is pushed. For
                    // example, with A→B→A, the hop back into A is skipped because A is the
                    // FromEntity of the first hop.
                    if (!stack.Any(x => x.FromEntity == toEntity))
                    {
                        stack.Push(hop);
                        try
                        {
                            // The search stops at the target rather than going past it. ToArray on
                            // a stack lists the newest item first, so element 0 is the hop into
                            // the target and the last element leaves the start.
                            if (toEntity == to)
                                yield return stack.ToArray();
                            else
                            {
                                foreach (var path in ProcessOutgoingNavigation(toEntity))
                                    yield return path;
                            }
                        }
                        finally
                        {
                            // Must run after the nested results are consumed so sibling
                            // navigations start from the same chain, and also when the caller
                            // stops enumerating early, so a later enumeration starts empty.
                            stack.Pop();
                        }
                    }
                }
            }

            // Nothing runs until the result is enumerated, and the search advances only as far as
            // the caller reads.
            return ProcessOutgoingNavigation(from);
        }
    }
}
