using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Daldezo.ResumeParse.BayesianMatrix.Util.Tokenizer;

namespace Daldezo.ResumeParse.BayesianMatrix.Seed
{
    /// <summary>
    /// Makes the BayesianMatrix SQLite file from its schema script and fills the two posterior tables from
    /// labelled example phrases: BayesianMatrixSeed &lt;database file&gt; &lt;schema .sql&gt; &lt;labelled phrases&gt;.
    /// Phrases are tokenized as 039 Parser tokenizes them at run time. P(field | token) and P(field | length)
    /// weigh each field's counts by its size, so a small field is not outvoted by a large one; every value stays
    /// within [Floor, Ceiling], and a field a row does not name keeps the schema's default (= Floor).
    /// </summary>
    internal static class Program
    {
        private const double Floor = 0.001;
        private const double Ceiling = 0.99;
        private const int MaxLength = 200;
        private static readonly Regex ChineseRegex = new Regex("[一-龥]+");
        private static readonly Regex BigNumberRegex = new Regex(@"\d{5,}");
        private static readonly Regex FieldNameRegex = new Regex(@"^\w+$");

        private static int Main(string[] args)
        {
            if (File.Exists(args[0]))
                File.Delete(args[0]);
            DbProviderFactory factory = DbProviderFactories.GetFactory("Mono.Data.Sqlite");
            using (DbConnection conn = factory.CreateConnection())
            {
                conn.ConnectionString = "Data Source=" + args[0] + ";Version=3";
                conn.Open();
                using (DbTransaction tx = conn.BeginTransaction())
                {
                    Execute(conn, tx, File.ReadAllText(args[1]), new Dictionary<string, object>());
                    Seed(conn, tx, File.ReadAllLines(args[2]));
                    tx.Commit();
                }
            }
            return 0;
        }

        /// <summary>
        /// Tokens of a phrase as 039 Parser.Parse gets them: short Chinese phrases and long digit runs one
        /// character a token, the rest through the segmenter; lower case, punctuation dropped.
        /// </summary>
        private static string[] Tokenize(string phrase)
        {
            string tokenized = (phrase.Length < 4 && ChineseRegex.IsMatch(phrase)) || BigNumberRegex.IsMatch(phrase)
                ? TextTokenizer.GetCharTokensString(phrase)
                : TextTokenizer.GetMultiLineTokens(phrase);
            return TextTokenizer.GetTokenizedStringTokens(tokenized.ToLower()) ?? new string[0];
        }

        private static void Seed(DbConnection conn, DbTransaction tx, IEnumerable<string> lines)
        {
            var tokenCounts = new Dictionary<string, Dictionary<string, double>>();
            var lengthCounts = new Dictionary<int, Dictionary<string, double>>();
            var fieldTokenCounts = new Dictionary<string, double>();
            var fieldPhraseCounts = new Dictionary<string, double>();
            foreach (string line in lines.Where(l => l.Trim().Length > 0 && !l.StartsWith("#")))
            {
                string[] parts = line.Split('\t');
                string field = parts[0].Trim();
                if (!FieldNameRegex.IsMatch(field))
                    throw new FormatException("Bad field name: " + line);
                string[] tokens = Tokenize(parts[1].Trim());
                foreach (string token in tokens)
                {
                    Add(tokenCounts, token, field, 1);
                    Add(fieldTokenCounts, field, 1);
                }
                // A phrase counts fully for its own length and a little for its neighbours, so that lengths
                // not among the examples do not rule a field out.
                for (int d = -2; d <= 2; d++)
                {
                    int length = tokens.Length + d;
                    if (length >= 1 && length <= MaxLength)
                        Add(lengthCounts, length, field, 1.0 / (1 << Math.Abs(d)));
                }
                Add(fieldPhraseCounts, field, 1);
            }

            foreach (var row in tokenCounts)
            {
                Insert(conn, tx, "t_probability_posterior_token_field", "token", row.Key,
                    Posterior(row.Value, fieldTokenCounts));
            }
            for (int length = 1; length <= MaxLength; length++)
            {
                Dictionary<string, double> counts;
                if (!lengthCounts.TryGetValue(length, out counts))
                    counts = new Dictionary<string, double>();
                // A small even share for every field keeps a length no example has from deciding anything.
                foreach (string field in fieldPhraseCounts.Keys)
                    Add(counts, field, 0.01 * fieldPhraseCounts[field]);
                Insert(conn, tx, "t_probability_posterior_length_field", "length", length,
                    Posterior(counts, fieldPhraseCounts));
            }
        }

        private static Dictionary<string, double> Posterior(Dictionary<string, double> counts,
            Dictionary<string, double> fieldSizes)
        {
            var rates = fieldSizes.Keys.ToDictionary(f => f, f => counts.ContainsKey(f) ? counts[f] / fieldSizes[f] : 0);
            double sum = rates.Values.Sum();
            return rates.Where(r => r.Value > 0)
                .ToDictionary(r => r.Key, r => Math.Min(Ceiling, Math.Max(Floor, r.Value / sum)));
        }

        private static void Insert(DbConnection conn, DbTransaction tx, string table, string keyColumn, object key,
            Dictionary<string, double> values)
        {
            var parameters = new Dictionary<string, object> { { "@key", key } };
            int i = 0;
            foreach (var value in values)
                parameters.Add("@p" + i++, (decimal)value.Value);
            string sql = string.Format("insert into {0} ({1}{2}) values (@key{3})", table, keyColumn,
                string.Concat(values.Keys.Select(f => "," + f)),
                string.Concat(Enumerable.Range(0, values.Count).Select(n => ",@p" + n)));
            Execute(conn, tx, sql, parameters);
        }

        private static void Execute(DbConnection conn, DbTransaction tx, string sql, Dictionary<string, object> parameters)
        {
            using (DbCommand cmd = conn.CreateCommand())
            {
                cmd.Transaction = tx;
                cmd.CommandText = sql;
                foreach (var p in parameters)
                {
                    DbParameter parameter = cmd.CreateParameter();
                    parameter.ParameterName = p.Key;
                    parameter.Value = p.Value;
                    cmd.Parameters.Add(parameter);
                }
                cmd.ExecuteNonQuery();
            }
        }

        private static void Add<TKey>(Dictionary<TKey, Dictionary<string, double>> counts, TKey key, string field, double n)
        {
            Dictionary<string, double> byField;
            if (!counts.TryGetValue(key, out byField))
                counts[key] = byField = new Dictionary<string, double>();
            Add(byField, field, n);
        }

        private static void Add(Dictionary<string, double> counts, string field, double n)
        {
            double count;
            counts.TryGetValue(field, out count);
            counts[field] = count + n;
        }
    }
}
