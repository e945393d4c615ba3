/*
 * Admin page for adding searchable addresses. Login shows the data-entry panel only when the
 * admin's stored salted hash verifies. Adding builds an http address from up to three identifier
 * boxes and the chosen domain, then turns the trimmed identifiers into one sentence. That sentence
 * goes through CircularShift, NoiseElimator and Alphabetizer, and each resulting line is stored as
 * a url_info row for the address unless the address is already present.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using KWIC;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Security.Cryptography;

namespace SyveTec
{
    public partial class Dashboard : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The filled boxes must form a leading run: box 1, boxes 1 and 2, or all three are
        /// accepted and stored. Box 2 alone, or boxes 1 and 3 without 2, shows the order error, and
        /// all empty shows the missing-identifier error. Any other mix, such as box 3 alone or
        /// boxes 2 and 3, matches no branch and leaves the page unchanged. A box holding only
        /// spaces counts as empty.
        /// </summary>
        protected void onaddURLbtn_Click(object sender, EventArgs e)
        {
            List<string> ANECS = new List<string>();
            string hyperLink = "";
            
            if (txtBoxIdentifier1.Text.Trim().Count() > 0 && txtBoxIdentifier2.Text.Trim().Count() > 0 && txtBoxIdentifier3.Text.Trim().Count() > 0)
            {
                // The drop-down value is appended with no separator, so any dot before the domain
                // must be part of that value. Box text goes in untrimmed even though the branch
                // test trims it.
                hyperLink = "http://" + txtBoxIdentifier1.Text + '.' + txtBoxIdentifier2.Text + '.' + txtBoxIdentifier3.Text + DomainDropDownList.SelectedValue;
                resetLabelsAndLists();
                lblBadUrlOrder.Visible = false;
                lblNoIdentifierError.Visible = false;
                
                ANECS = getANECS(txtBoxIdentifier1.Text, txtBoxIdentifier2.Text, txtBoxIdentifier3.Text);
                addToDB(ANECS, hyperLink);
            }
            else if (txtBoxIdentifier1.Text.Trim().Count() > 0 && txtBoxIdentifier2.Text.Trim().Count() > 0 && txtBoxIdentifier3.Text.Trim().Count() == 0)
            {
                hyperLink = "http://" + txtBoxIdentifier1.Text + '.' + txtBoxIdentifier2.Text + DomainDropDownList.SelectedValue;
                resetLabelsAndLists();
                lblBadUrlOrder.Visible = false;
                lblNoIdentifierError.Visible = false;
                ANECS = getANECS(txtBoxIdentifier1.Text, txtBoxIdentifier2.Text, txtBoxIdentifier3.Text);
                addToDB(ANECS, hyperLink);
            }
            else if (txtBoxIdentifier1.Text.Trim().Count() > 0 && txtBoxIdentifier2.Text.Trim().Count() == 0 && txtBoxIdentifier3.Text.Trim().Count() == 0)
            {
                hyperLink = "http://" + txtBoxIdentifier1.Text + DomainDropDownList.SelectedValue;
                resetLabelsAndLists();
                lblBadUrlOrder.Visible = false;
                lblNoIdentifierError.Visible = false;
                ANECS = getANECS(txtBoxIdentifier1.Text, txtBoxIdentifier2.Text, txtBoxIdentifier3.Text);
                addToDB(ANECS, hyperLink);
            }
            else if (txtBoxIdentifier1.Text.Trim().Count() == 0 && txtBoxIdentifier2.Text.Trim().Count() > 0 && txtBoxIdentifier3.Text.Trim().Count() == 0)
            {
                resetLabelsAndLists();
                lblBadUrlOrder.Visible = true;
                lblNoIdentifierError.Visible = false;
            }
            else if (txtBoxIdentifier1.Text.Trim().Count() > 0 && txtBoxIdentifier2.Text.Trim().Count() == 0 && txtBoxIdentifier3.Text.Trim().Count() > 0)
            {
                resetLabelsAndLists();
                lblBadUrlOrder.Visible = true;
                lblNoIdentifierError.Visible = false;
            }
            else if (txtBoxIdentifier1.Text.Trim().Count() == 0 && txtBoxIdentifier2.Text.Trim().Count() == 0 && txtBoxIdentifier3.Text.Trim().Count() == 0)
            {
                resetLabelsAndLists();
                lblNoIdentifierError.Visible = true;
            }
        }

        /// <summary>
        /// Selects by the exact hyperlink first; if any row has it, nothing is inserted and the
        /// duplicate message shows. Otherwise one row per descriptor line is inserted, each with
        /// the same hyperlink and date. An exception puts its message in the status label, and rows
        /// inserted before it stay stored. An empty list inserts nothing yet still reports success.
        /// </summary>
        private void addToDB(List<string> ANECS, string hyperLink)
        {
            bool success = true;
            bool dupFound = false;
            string connectionString = ConfigurationManager.AppSettings["SQLSERVER_CONNECTION_STRING"];
            SqlCommand sqlCommand = new SqlCommand();
            resetLabelsAndLists();

            try
            {
                DataTable dataTable = new DataTable();
                SqlConnection sqlConnection = new SqlConnection(connectionString);

                string selectResults = "SELECT url_hyplerlink FROM url_info WHERE url_hyplerlink=@hyperLink";
                sqlCommand.CommandText = selectResults;
                sqlCommand.Parameters.AddWithValue("@hyperLink", hyperLink);
                sqlCommand.Connection = sqlConnection;
                sqlConnection.Open();

                SqlDataAdapter da = new SqlDataAdapter(sqlCommand);
                da.Fill(dataTable);
                if (dataTable.Rows.Count > 0)
                    dupFound = true;
                sqlCommand.ExecuteNonQuery();
                sqlCommand.Connection.Close();

                if (!dupFound)
                {
                    lblInsertExists.Visible = false;
                    lblDBTranscationStatus.Visible = true;
                    foreach (string anecs in ANECS)
                    {
                        string queryString = "INSERT INTO url_info (url_descriptor,url_hyplerlink,date_modified)Values(@descriptor,@hyperLink,@dateModified)";
                        sqlCommand.CommandText = queryString;
                        // The same command object still holds the select's @hyperLink and the
                        // previous pass's values, so clearing leaves exactly one set of the three
                        // parameters for each insert.
                        sqlCommand.Parameters.Clear();
                        sqlCommand.Parameters.AddWithValue("@descriptor", anecs);
                        sqlCommand.Parameters.AddWithValue("@hyperLink", hyperLink);
                        // Stored as short-date text in the request's current culture rather than
                        // as a typed date, so its format follows that culture.
                        sqlCommand.Parameters.AddWithValue("@dateModified", System.DateTime.Now.ToShortDateString());
                        sqlCommand.Connection = sqlConnection;
                        sqlConnection.Open();

                        sqlCommand.ExecuteNonQuery();
                        sqlCommand.Connection.Close();
                    }
                }
                else if (dupFound)
                {
                    lblDBTranscationStatus.Visible = false;
                    lblInsertExists.Visible = true;
                    lblInsertExists.Text = "Hyperlink enter already exists in the Database!";
                }
            }
            catch (Exception ex)
            {
                success = false;
                lblDBTranscationStatus.Visible = true;
                lblDBTranscationStatus.Text = "Database update failed! Error Message: " + ex.Message;
            }
            finally
            {
                // success is cleared only in the catch, so the duplicate path also reaches this
                // point. It writes the success text into the status label, which that path has
                // just hidden.
                if (success)
                {
                    lblDBTranscationStatus.Text = "Database was successfully updated!";
                }
            }
        }

        /// <summary>
        /// Only hides the status label. addToDB calls it again, so each add starts with the
        /// previous outcome hidden.
        /// </summary>
        private void resetLabelsAndLists()
        {
            lblDBTranscationStatus.Visible = false;
        }

        /// <summary>
        /// Joins the trimmed identifiers with single spaces, shows the sentence, and returns its
        /// noise-free shifts plus the sentence itself, sorted. Example: 'world', 'wide', 'web'
        /// gives 'world wide web', and the shifts add 'wide web world' and 'web world wide'. None
        /// starts with a noise word, so the result is 'web world wide', 'wide web world', 'world
        /// wide web'.
        /// </summary>
        private List<string> getANECS(string id1, string id2, string id3)
        {
            string sentence = "";

            //process data
            if (id1.Count() > 0 && id2.Count() > 0 && id3.Count() > 0)
            {
                sentence = id1.TrimStart().TrimEnd() + ' ' + id2.TrimStart().TrimEnd() + ' ' + id3.TrimStart().TrimEnd();
            }
            if (id1.Count() > 0 && id2.Count() > 0 && id3.Count() == 0)
            {
                sentence = id1.TrimStart().TrimEnd() + ' ' + id2.TrimStart().TrimEnd();
            }
            if (id1.Count() > 0 && id2.Count() == 0 && id3.Count() == 0)
            {
                sentence = id1.TrimStart().TrimEnd();
            }

            List<string> sentenceBlock = new List<string>();
            List<string>     splitList = new List<string>();
            List<List<string>> masterSentenceHolder = new List<List<string>>();
            List<string> AllSplits = new List<string>();
            List<string> ANETCSSRS = new List<string>();

            CircularShift circularShift = new CircularShift();
            NoiseElimator noiseElimination = new NoiseElimator();
            Alphabetizer alphabetizer = new Alphabetizer();

            sentenceBlock.Add(sentence);

            displaySentence(sentence);

            //start circular shift
            splitList = circularShift.getCS(sentenceBlock);
            //end circular shift

            AllSplits.AddRange(splitList);

            // CircularShift never emits the unshifted order, so the sentence is added here; its
            // position does not matter because the list is sorted later.
            AllSplits.AddRange(sentenceBlock);
            //AllSplits    -- contains all the splits and their sentences

            //take out sequences starting with: the, of and a
            masterSentenceHolder = noiseElimination.getNECS(AllSplits);

            // Only index 0, the lines kept by noise elimination, is used, and it is sorted in
            // place.
            ANETCSSRS = alphabetizer.alphabetize(masterSentenceHolder[0]);
            //end getting noise-free result

            return ANETCSSRS;
        }

        private void displaySentence(string s)
        {
            lblSentence.Text = "Generated descriptor: " + s;
        }

        //admin_password holds "salt:hash", both base64: the PBKDF2-SHA256 hash (100000 rounds, 32 bytes) of the password with that salt
        private bool passwordMatches(string password, string storedPassword)
        {
            // Part 0 is taken as the salt and part 1 as the hash. A stored value without a colon,
            // or with an invalid base64 salt, throws here.
            string[] saltAndHash = storedPassword.Split(':');
            Rfc2898DeriveBytes pbkdf2 = new Rfc2898DeriveBytes(password, Convert.FromBase64String(saltAndHash[0]), 100000, HashAlgorithmName.SHA256);
            // The 32 derived bytes are base64-encoded and compared as text with the stored hash
            // part.
            return Convert.ToBase64String(pbkdf2.GetBytes(32)) == saltAndHash[1];
        }

        /// <summary>
        /// Hides the panel and error label first, so every attempt starts from a hidden state. The
        /// panel opens only when exactly one admin row has this name and its stored hash verifies.
        /// Zero or several rows, or a wrong password, show the error label.
        /// </summary>
        protected void btnLogin_Click(object sender, EventArgs e)
        {
            lblUserNotExistsError.Visible = false;
            DataEntryPanel.Visible = false;
            string connectionString = ConfigurationManager.AppSettings["SQLSERVER_CONNECTION_STRING"];
            SqlCommand sqlCommand = new SqlCommand();

            // Any failure in the lookup or the hash check is absorbed by the empty catch, so
            // neither the panel nor the error label appears.
            try
            {
                DataTable dataTable = new DataTable();
                SqlConnection sqlConnection = new SqlConnection(connectionString);

                string queryString = "SELECT admin_name, admin_password FROM admin WHERE (admin_name = @adminName)";
                sqlCommand.CommandText = queryString;
                sqlCommand.Parameters.AddWithValue("@adminName", txtBoxAdminName.Text);
                sqlCommand.Connection = sqlConnection;
                sqlConnection.Open();

                SqlDataAdapter da = new SqlDataAdapter(sqlCommand);
                da.Fill(dataTable);
                //check to see if login has 1 row and its stored hash matches the password
                if (dataTable.Rows.Count == 1 && passwordMatches(txtBoxAdminPass.Text, dataTable.Rows[0]["admin_password"].ToString()))
                {
                    DataEntryPanel.Visible = true;
                }
                else
                {
                    
                    lblUserNotExistsError.Visible = true;
                }
                sqlCommand.ExecuteNonQuery();
                sqlCommand.Connection.Close();
            }
            catch (Exception)
            { }
            finally
            { }
        }
    }
}
