/*
 * Search page: the search text is split on periods into sentences, which pass through
 * CircularShift, NoiseElimator and Alphabetizer. The first word of each resulting line becomes a
 * group of LIKE tests on url_info descriptors, joined by the chosen OR, AND or NOT option and
 * optionally case-sensitive. Matching rows are bound to a paged list view, and every intermediate
 * list is also shown in list boxes inside a details panel. Each search or page change reruns the
 * whole pipeline from the current search text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using KWIC;
using System.Data;
using System.Data.SqlClient;
using System.Configuration;

namespace SyveTec
{
    public partial class index : System.Web.UI.Page
    {
        /// <summary>
        /// Rebuilt by each handler that uses it. A new page object serves every request, so nothing
        /// in it carries over between postbacks.
        /// </summary>
        private List<string> ANETCSSRS = new List<string>();

        protected void Page_Load(object sender, EventArgs e)
        {
            
        }

        protected void btnSearch_Click(object sender, EventArgs e)
        {
            resetLabelsAndLists();
            ANETCSSRS = processSentences();
            searchDB(ANETCSSRS);
            
            //reset page index since there could still be a lot of pages from previous search
            DataPager.SetPageProperties(0, DataPager.MaximumRows, true);
            DataPager.DataBind();
        }

        /// <summary>
        /// Fills a table from the generated query and binds it to the list view. A failure only
        /// sets the error label; this includes the invalid SQL produced when no lines remain or no
        /// radio option is selected. The results area is made visible either way.
        /// </summary>
        private void searchDB(List<string> ANECS)
        {
            string connectionString = ConfigurationManager.AppSettings["SQLSERVER_CONNECTION_STRING"];
            SqlCommand sqlCommand = new SqlCommand();
            DataTable dataTable = new DataTable();
            SqlConnection sqlConnection = new SqlConnection(connectionString);

            //generate query for database search
            string queryString = generateAndGetQuery(ANECS, sqlCommand);
            sqlCommand.CommandText = queryString;
            sqlCommand.Connection = sqlConnection;

            try
            {
                sqlConnection.Open();
                SqlDataAdapter da = new SqlDataAdapter(sqlCommand);
                da.Fill(dataTable);
                lvSearchResults.DataSource = dataTable;
                lvSearchResults.DataBind();
                sqlCommand.ExecuteNonQuery();
                sqlCommand.Connection.Close();
            }
            catch (Exception)
            {
                lblDBError.Text = "Database Search Failed";
            }
            lvSearchResults.Visible = true;
            lblSRText.Visible = true;
        }

        private static string addLikeParameter(SqlCommand sqlCommand, string value)
        {
            string name = "@p" + sqlCommand.Parameters.Count;
            sqlCommand.Parameters.AddWithValue(name, value);
            return name;
        }

        /// <summary>
        /// Only the first word of each line is used. With OR or AND, each line becomes a bracketed
        /// group of four LIKE tests that match the word at the end, at the start, as the whole
        /// value, or in the middle, with spaces as word boundaries. The groups are joined by the
        /// chosen operator.
        /// </summary>
        private string generateAndGetQuery(List<string> ANECS, SqlCommand sqlCommand)
        {
            string queryString = "SELECT [url_descriptor], [url_hyplerlink], [date_modified] FROM [url_info] WHERE (";
            string orderBy = ") ORDER BY [url_descriptor] ASC";
            char[] delimiters = { ' ' };

            string or = "OR", and = "AND", not = "NOT";
            string chosenQuery = "";
            string collation = "";

            if (cbCaseSensitive.Checked)
            {
                // Applying a case- and accent-sensitive collation to the column makes 'Web' and
                // 'web' differ; without it, the column's own collation decides.
                collation = " COLLATE Latin1_General_CS_AS ";
            }

            //select appropriate query option based from the radiobutton selection
            if (rblAndOrNot.SelectedValue == or)
            {
                chosenQuery = or;
            }
            else if (rblAndOrNot.SelectedValue == and)
            {
                chosenQuery = and;
            }
            else if (rblAndOrNot.SelectedValue == not)
            {
                chosenQuery = not;
            }

            //check if it will use AND | OR
            if (chosenQuery == or || chosenQuery == and)
            {
                foreach (string anecs in ANECS)
                {
                    //build query string from array

                    string[] words = anecs.Split(delimiters);
                    // Example for the first word 'web': the values '% web', 'web %', 'web' and '%
                    // web %' match 'world wide web', 'web site', 'web' and 'a web page', but not
                    // 'webcast'.
                    queryString += "([url_descriptor]" + collation + " LIKE " + addLikeParameter(sqlCommand, "% " + words[0]) + " " +
                                       or + " [url_descriptor] " + collation + " LIKE " + addLikeParameter(sqlCommand, words[0] + " %") + " " +
                                       or + " [url_descriptor] " + collation + " LIKE " + addLikeParameter(sqlCommand, words[0]) + " " +
                                       or + " [url_descriptor] " + collation + " LIKE " + addLikeParameter(sqlCommand, "% " + words[0] + " %") + ")";
                    if (anecs != ANECS.Last())
                    {
                        queryString += " " + chosenQuery + " ";
                    }
                }
                queryString += orderBy;
            }

            //check if it will use the NOT option eg. WHERE [url_descriptor] NOT LIKE '% world wide web consortium'
            else if (chosenQuery == not)
            {
                queryString = "SELECT [url_descriptor], [url_hyplerlink], [date_modified] FROM [url_info] WHERE( ";
                foreach (string anecs in ANECS)
                {
                    //WHERE [url_descriptor] NOT LIKE '% world wide web consortium'
                    //build query string from array
                    string[] words = anecs.Split(delimiters);
                    // Every negated test and every line are joined with AND, so a row is returned
                    // only if none of the lines' first words appears as a whole word in its
                    // descriptor. 'web' removes 'web site' but keeps 'webcast'.
                    queryString += "[url_descriptor]" + collation + " NOT LIKE " + addLikeParameter(sqlCommand, "% " + words[0]) + " AND [url_descriptor] " + collation + " NOT LIKE " + addLikeParameter(sqlCommand, words[0] + " %") + " AND [url_descriptor] " + collation + " NOT LIKE " + addLikeParameter(sqlCommand, words[0]) + " AND [url_descriptor]" + collation + " NOT LIKE " + addLikeParameter(sqlCommand, "% " + words[0] + " %");
                    if (anecs != ANECS.Last())
                    {
                        queryString += " AND ";
                    }
                }
                queryString += " ) ORDER BY [url_descriptor] ASC";
            }
            return queryString;
        }

        /// <summary>
        /// List box items are kept in view state across postbacks, so all five boxes are cleared
        /// before each run to stop results piling up.
        /// </summary>
        private void resetLabelsAndLists()
        {
            lblDBError.Text = "";
            lboxSentences.Items.Clear();
            lboxCS.Items.Clear();
            lboxNECS.Items.Clear();
            lboxANECS.Items.Clear();
            lboxRS.Items.Clear();
        }

        /// <summary>
        /// Example: 'the web. of mice' splits into 'the web' and 'of mice', and the shifts add 'web
        /// the' and 'mice of'. Noise elimination removes the two original sentences, and the result
        /// is 'mice of', 'web the'. The unshifted sentences are added because CircularShift never
        /// emits them.
        /// </summary>
        private List<string> processSentences()
        {
            List<string> sentences = new List<string>();
            List<string> trimmedSentences = new List<string>();
            List<string> splitList = new List<string>();

            List<List<string>> masterSentenceHolder = new List<List<string>>();
            List<string> AllSplits = new List<string>();

            CircularShift circularShift = new CircularShift();
            NoiseElimator noiseElimination = new NoiseElimator();
            Alphabetizer alphabetizer = new Alphabetizer();

            //fill up array with retrieved sentences from query;
            sentences = getSentences(txtSearch.Text);
            
            //remove leading and trailing whitespaces
            trimmedSentences = trimStartAndEndSpace(sentences);
            displaySentences(trimmedSentences);
            
            //start circular shift
            splitList = circularShift.getCS(trimmedSentences);
            displayCS(splitList);
            //end circular shift
            
            AllSplits.AddRange(trimmedSentences);
            AllSplits.AddRange(splitList);
            //AllSplits    -- contains all the splits and their sentences

            //start getting noise-free result  Noiseless Circular Shifted List
            masterSentenceHolder = noiseElimination.getNECS(AllSplits);

            // Shown before sorting, and Alphabetizer sorts this same list in place afterwards, so
            // the kept-lines box shows input order while the final box shows sorted order.
            displayNETCSS(masterSentenceHolder);

            List<string> NoiseFreeANETCSSRS = alphabetizer.alphabetize(masterSentenceHolder[0]);

            displayANETCSSRS(NoiseFreeANETCSSRS);

            return NoiseFreeANETCSSRS;
        }

        private void displayANETCSSRS(List<string> ANETCSSRS)
        {
            ANETCSSRS.ForEach(t => lboxANECS.Items.Add(t));
        }

        private void displayNETCSS(List<List<string>> NETCSSRS)
        {
            NETCSSRS[0].ForEach(t => lboxNECS.Items.Add(t));
            NETCSSRS[1].ForEach(t => lboxRS.Items.Add(t));
        }

        private void displayCS(List<string> TCSS)
        {
            TCSS.ForEach(t => lboxCS.Items.Add(t));
        }

        private void displaySentences(List<string> trimmedSentences)
        {
            trimmedSentences.ForEach(t => lboxSentences.Items.Add(t));
        }

        private List<string> trimStartAndEndSpace(List<string> sentences)
        {
            List<string> trimmedSentences = new List<string>();
            for (int index = 0; index < sentences.Count(); index++)
            {
                trimmedSentences.Add(sentences[index].TrimStart().TrimEnd());
            }
            return trimmedSentences;
        }

        /// <summary>
        /// Splits on every period and drops pieces that are empty or only whitespace, keeping the
        /// rest untrimmed: 'a..b.' gives 'a' and 'b'.
        /// </summary>
        private List<string> getSentences(string searchText)
        {
            List<string> sentences = new List<string>();
            char[] delimiters = { '.' };
            sentences = searchText.Split(delimiters).ToList();

            List<string> removeEmptyStringList = new List<string>();

            int totalsplit = sentences.Count();
            for (int x = 0; x < totalsplit; x++)
            {
                if (sentences[x].Trim() == "")
                { }
                else
                {
                    removeEmptyStringList.Add(sentences[x]);
                }
            }
            return removeEmptyStringList;
        }

        /// <summary>
        /// Shows the details panel with the intermediate lists only while the checkbox is checked.
        /// </summary>
        protected void cbXray_CheckedChanged(object sender, EventArgs e)
        {
            if (cbXray.Checked)
            {
                detailsPanel.Visible = true;
            }
            else
            {
                detailsPanel.Visible = false;
            }
        }

        /// <summary>
        /// Handles the list view's page change: it stores the new start row and page size on the
        /// pager, then rebuilds the lines and reruns the search from the current search box text.
        /// Any edits to that text since the last search therefore affect the new page.
        /// </summary>
        protected void ChangePage(object sender, PagePropertiesChangingEventArgs e)
        {

            //set new properties
            //StartRowIndex : The index of the first row to return. By default, the index is 0.
            //MaximumRows: The maximum number of rows to return to the client. 
            DataPager.SetPageProperties(e.StartRowIndex, e.MaximumRows, false);
            resetLabelsAndLists();

            //gets ANECS and processes it as a result again
            ANETCSSRS = processSentences();

            //searches teh database again using the previously fetched and procesed ANECS
            searchDB(ANETCSSRS);
        }

    }
}
