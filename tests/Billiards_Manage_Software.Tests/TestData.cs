/*
 * Keeps every DbSet of BilliardsCEEntities in memory so the view models run against it without a
 * database. The FakeContext constructor fills each set property with a FakeDbSet by reflection,
 * SaveChanges numbers new rows by Id, and Install puts a fresh context behind
 * DataProvider.Ins.Data. FakeDbSet holds rows in one ObservableCollection, exposes it as Local,
 * and answers LINQ and the async enumeration interface of Entity Framework from that collection.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using Billiards_Manage_Software.Models;
using Xunit;

// Every test swaps the one shared context behind DataProvider.Ins, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Billiards_Manage_Software.Tests
{
    /// <summary>
    /// An in-memory set: rows live in a list, queries run as LINQ to Objects.
    /// </summary>
    public class FakeDbSet<T> : DbSet<T>, IQueryable<T>, IDbAsyncEnumerable<T> where T : class
    {
        /// <summary>
        /// Every member reads and writes this one collection, so rows added through Add are visible
        /// to queries and Local at once, with no save needed.
        /// </summary>
        private readonly ObservableCollection<T> _rows = new ObservableCollection<T>();
        /// <summary>
        /// Queries over the set run through the LINQ to Objects provider on the live collection.
        /// </summary>
        private IQueryable<T> Query => _rows.AsQueryable();
        public override T Add(T entity) { _rows.Add(entity); return entity; }
        public override T Remove(T entity) { _rows.Remove(entity); return entity; }
        /// <summary>
        /// Attaching a row already present leaves a single copy.
        /// </summary>
        public override T Attach(T entity) { if (!_rows.Contains(entity)) _rows.Add(entity); return entity; }
        /// <summary>
        /// The input is copied first, so passing a query over this same set does not change the
        /// collection while it is being enumerated.
        /// </summary>
        public override IEnumerable<T> AddRange(IEnumerable<T> entities) { foreach (T e in entities.ToList()) _rows.Add(e); return entities; }
        public override IEnumerable<T> RemoveRange(IEnumerable<T> entities) { foreach (T e in entities.ToList()) _rows.Remove(e); return entities; }
        public override ObservableCollection<T> Local => _rows;
        /// <summary>
        /// There is no tracking to switch off, so the same set and its live entities are returned.
        /// </summary>
        public override DbQuery<T> AsNoTracking() => this;
        System.Type IQueryable.ElementType => Query.ElementType;
        Expression IQueryable.Expression => Query.Expression;
        IQueryProvider IQueryable.Provider => Query.Provider;
        /// <summary>
        /// Enumerators run over a copy, so code that adds or removes rows inside a loop over the
        /// set does not throw.
        /// </summary>
        IEnumerator<T> IEnumerable<T>.GetEnumerator() => _rows.ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => _rows.ToList().GetEnumerator();
        IDbAsyncEnumerator<T> IDbAsyncEnumerable<T>.GetAsyncEnumerator() => new AsyncRows(_rows.ToList().GetEnumerator());
        IDbAsyncEnumerator IDbAsyncEnumerable.GetAsyncEnumerator() => new AsyncRows(_rows.ToList().GetEnumerator());
        private class AsyncRows : IDbAsyncEnumerator<T>
        {
            private readonly IEnumerator<T> _inner;
            public AsyncRows(IEnumerator<T> inner) { _inner = inner; }
            /// <summary>
            /// Each step completes at once; no work is awaited.
            /// </summary>
            public Task<bool> MoveNextAsync(CancellationToken cancellationToken) => Task.FromResult(_inner.MoveNext());
            public T Current => _inner.Current;
            object IDbAsyncEnumerator.Current => _inner.Current;
            public void Dispose() => _inner.Dispose();
        }
    }

    /// <summary>
    /// The program's context with every set in memory; SaveChanges numbers new rows as the
    /// database's identity columns would and counts the saves.
    /// </summary>
    public class FakeContext : BilliardsCEEntities
    {
        /// <summary>
        /// Counts SaveChanges calls, including those made through the async overloads.
        /// </summary>
        public int Saves;
        public FakeContext()
        {
            // Matches every public DbSet<> property and sets a FakeDbSet of the same entity type,
            // so each of these properties must have a setter.
            foreach (var property in typeof(BilliardsCEEntities).GetProperties().Where(p => p.PropertyType.IsGenericType && p.PropertyType.GetGenericTypeDefinition() == typeof(DbSet<>)))
                property.SetValue(this, System.Activator.CreateInstance(typeof(FakeDbSet<>).MakeGenericType(property.PropertyType.GetGenericArguments())));
        }
        public override int SaveChanges()
        {
            Saves++;
            foreach (var property in typeof(BilliardsCEEntities).GetProperties().Where(p => p.PropertyType.IsGenericType && p.PropertyType.GetGenericTypeDefinition() == typeof(DbSet<>)))
            {
                // A snapshot of the set's rows, taken before any Id is written.
                var rows = ((IEnumerable)property.GetValue(this)).Cast<object>().ToList();
                // Every entity type in the context needs a public int property named Id, since the
                // numbering reads and casts it.
                var id = property.PropertyType.GetGenericArguments()[0].GetProperty("Id");
                // Numbering starts after the highest Id present; for example rows with Ids 1 and 4
                // plus two with 0 get 5 and 6.
                int next = rows.Select(r => (int)id.GetValue(r)).DefaultIfEmpty(0).Max();
                // A row with Id 0 counts as new and is numbered in list order.
                foreach (var row in rows.Where(r => (int)id.GetValue(r) == 0))
                    id.SetValue(row, ++next);
            }
            // Callers always get 0, not a count of changed rows.
            return 0;
        }
        /// <summary>
        /// Both async overloads do the same numbering synchronously and return a completed task.
        /// </summary>
        public override Task<int> SaveChangesAsync() => Task.FromResult(SaveChanges());
        public override Task<int> SaveChangesAsync(CancellationToken cancellationToken) => Task.FromResult(SaveChanges());

        /// <summary>
        /// Puts a fresh in-memory context behind DataProvider.Ins.Data, as the program reaches it.
        /// </summary>
        public static FakeContext Install()
        {
            // A new context each call means no rows or Ids carry over from the previous test.
            FakeContext context = new FakeContext();
            DataProvider.Ins.Data = context;
            return context;
        }
    }
}
