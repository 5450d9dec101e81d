using RECON_DAL;
using System.Collections.Generic;

namespace RECON_BL
{
    /// <summary>
    /// Reads one catalogue table, whose rows have an id and a name.
    /// </summary>
    public class catalog_RECON_BL<TResponse> where TResponse : new()
    {
        protected readonly database_RECON_DAL database = new database_RECON_DAL();
        protected readonly string table;

        public catalog_RECON_BL(string table)
        {
            this.table = table;
        }

        /// <summary>
        /// The rows whose name contains filter, ignoring case, in id order; skip rows are passed
        /// over and at most take are given. A null filter keeps every row, a null skip or take
        /// does not page.
        /// </summary>
        public IEnumerable<TResponse> all(int? skip, int? take, string filter)
        {
            return database.query<TResponse>("SELECT * FROM " + table + " WHERE @filter::text IS NULL OR name ILIKE '%' || @filter::text || '%' ORDER BY id OFFSET @skip::int LIMIT @take::int", new { skip, take, filter });
        }

        public IEnumerable<TResponse> byId(int id)
        {
            return database.query<TResponse>("SELECT * FROM " + table + " WHERE id = @id", new { id });
        }
    }

    /// <summary>
    /// A catalogue that is also written: insert and update give the row as stored.
    /// </summary>
    public class catalog_RECON_BL<TResponse, TInsert, TUpdate> : catalog_RECON_BL<TResponse> where TResponse : new()
    {
        public catalog_RECON_BL(string table) : base(table) { }

        public TResponse insert(TInsert model)
        {
            return database.insert<TResponse>(table, model);
        }

        public TResponse update(TUpdate model)
        {
            return database.update<TResponse>(table, model);
        }
    }
}
