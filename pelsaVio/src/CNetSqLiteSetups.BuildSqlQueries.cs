/*
 * Builds the SQLite SELECT statements that read setups and all their child tables, tagging each
 * statement with an integer as it is added to a CNetSqLiteQueries result. The method uses the main
 * session, or the references database's session when that database is in use, and asks the
 * references database for virtual project info. If any projects come back, it switches to a
 * multi-project mode, where every statement also joins the attached project's setup table to
 * main's setup table by _Id. Otherwise it builds one setup query against the default database, and
 * a single-entry dictionary lets the same per-project loop run once. For each project the loop
 * emits the setup query (multi-project only) and, unless only headers are wanted, one query per
 * child table joined on _SetupId. Each query comes from CNetSqLiteWrapper.BuildSqlQuery, using
 * that table's field names read through _Database, and a null from any build stops the method and
 * returns what was gathered so far.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Linq;
using System.Text;



namespace pelsaVio
{
  public partial class CNetSqLiteSetups
  {
    //******************************************************************************
    /// <summary>
    /// Builds the records SQL query from the parameter provided. For basic query all setups in the Setup table returned
    /// </summary>
    [ComVisible( false )]
    public CNetSqLiteQueries BuildSqlQueries( List<string> cDatabaseNames, List<string> cFieldNames, List<string> cQueryKeys, 
      List<string> cQueryValues, bool bHeaderOnly )
    {
      // Collects every built statement with its integer tag. It is returned as-is on every exit,
      // so callers get an empty collection when the preconditions fail and a partial one when a
      // build stops early.
      CNetSqLiteQueries retval = new CNetSqLiteQueries();
      string strQuery = string.Empty;
      string strFullFragment = string.Empty;
      List<string> cFields = new List<string>();
      // Stays null until child-table queries are needed. It then holds the caller's query keys as
      // column names, which the child queries pair with the same cQueryValues the setup query
      // used.
      List<string> cParameterFields = null;
      StringBuilder cQuery = null;
      // Set only when the references database reports at least one virtual project. It switches
      // both the setup and the child fragments to the form that also joins main's setup table.
      bool bMultiProjectQuery = false;
      // Keys are database names used as the table prefix in every FROM fragment. In multi-project
      // mode the dictionary comes from the references database; otherwise it is built below with
      // one entry.
      Dictionary<string, CNetSqLiteProjectInfo> cVirtualProjects = null;
      SQLiteConnection cSqLiteDatabaseConnection = null;
      // Copy of the setup column list, kept apart because cFields is cleared and rebound for each
      // child table. Without this copy, the multi-project setup query of a second project would be
      // built from the last child table's columns.
      List<string> cSetupFields = null;

      // The setup connection is read after this check, so the check guards every call that
      // follows.
      if ( _Database != null )
      {
        // The main session is the default; when the references database is in use its session
        // replaces it, and only the chosen session is null-checked below.
        cSqLiteDatabaseConnection = _Database.Session;
        if ( _Database.ReferencesDatabaseUsed )
        {
          cSqLiteDatabaseConnection = _Database.References.Session;
        }
        // All inputs must be present, and keys and values must pair one to one. For example, keys
        // [A, B] with values [1] fail here and the empty collection is returned with HeaderOnly
        // left unset. Empty key and value lists pass, giving queries with no key filter beyond
        // what BuildSqlQuery adds.
        if ( cSqLiteDatabaseConnection != null && cFieldNames != null && cQueryKeys != null && cQueryValues != null && cQueryKeys.Count == cQueryValues.Count )
        {
          if ( _Database.ReferencesDatabaseUsed )
          {
            // Passes the caller's database names straight to the references database. A non-empty
            // result means the setup rows are read from attached project databases, each joined
            // against main.
            cVirtualProjects = _Database.References.GetVirtualProjectsInfo( cDatabaseNames );
            if ( cVirtualProjects.Count > 0 )
            {
              bMultiProjectQuery = true;
            }
          }

          // A non-empty caller list selects the setup columns. It is copied element by element, so
          // the later Clear calls on cFields never empty the caller's own list.
          if ( cFieldNames.Count > 0 )
          {
            foreach ( string strCurrent in cFieldNames )
            {
              cFields.Add( strCurrent );
            }
          }
          else
          {
            // An empty caller list means all columns of the setup table, looked up by
            // _strSetupDatabaseName. If that lookup yields no names, the whole build is skipped by
            // the next check.
            cFields = _Database.GetTableFieldNames( _strSetupDatabaseName );
          }
          cSetupFields = new List<string>( cFields );
          // Nothing is built without setup columns; the empty collection is returned and
          // HeaderOnly stays unset on this path.
          if ( cFields.Count > 0 )
          {
            // Single-project path: the setup query is built here, before the loop, because the
            // loop builds setup queries only in multi-project mode.
            if ( !bMultiProjectQuery )
            {
              // The default database name is passed both as the source and as the schema of the
              // setup table, with no extra FROM fragment. The per-table calls in the loop pass
              // entry.Key and an explicit join fragment instead.
              cQuery = CNetSqLiteWrapper.BuildSqlQuery( CNetSqLiteWrapper.DefaultDatabaseName(), ( SetupsTableName ), cQueryKeys, cQueryValues,
                  cFields, SetupsTableName, CNetSqLiteWrapper.DefaultDatabaseName() );
              // A null builder ends the method with an empty collection, because nothing has been
              // added yet.
              if ( cQuery != null )
              {
                strQuery = cQuery.ToString();
                // Tag 1 marks a setup query; the child-table queries use tags 2 to 29.
                retval.Add( strQuery, 1 );
              
                // Since we are always getting Setup, create a DataInfo - makes it easier on the loop to follow
                cVirtualProjects = new Dictionary<string, CNetSqLiteProjectInfo>();
                // Keyed by the connection's Database property, so every child fragment in the
                // single pass of the loop prefixes its tables with that name.
                cVirtualProjects.Add( ( (SQLiteConnection)cSqLiteDatabaseConnection ).Database, new CNetSqLiteProjectInfo() );
              }
              else
                return retval;
            }

            // Runs once per project database, and exactly once in single-project mode. A full pass
            // adds up to 29 statements: one setup query (multi-project only) and 28 child-table
            // queries, six of which are skipped when their tables report no columns.
            foreach ( KeyValuePair<string, CNetSqLiteProjectInfo> entry in cVirtualProjects )
            {
              // Setup queries inside the loop are built only in multi-project mode; the
              // single-project one was already added before the loop.
              if ( bMultiProjectQuery )
              {
                // Joins the project's setup table to main's setup table on _Id, so only setups
                // present in both are read. With entry.Key = P and setup table S, it yields " from
                // P.S, main.S where main.S._Id  = P.S._Id". The placeholders use format arguments
                // 0 to 4.
                strFullFragment = string.Format( " from {0}.{1}, main.{2} where main.{3}._Id  = {0}.{4}._Id", entry.Key, ( SetupsTableName ), SetupsTableName, SetupsTableName, SetupsTableName ) ;
                // Uses cSetupFields, not cFields, because after an earlier project's pass cFields
                // holds the last child table's columns.
                cQuery = CNetSqLiteWrapper.BuildSqlQuery( CNetSqLiteWrapper.DefaultDatabaseName(), ( SetupsTableName ), cQueryKeys, cQueryValues, cSetupFields,
                  SetupsTableName, entry.Key, strFullFragment );
                if ( cQuery != null )
                {
                  // strFullFragment is reused to hold the finished setup statement; it is
                  // overwritten before the next fragment is built.
                  strFullFragment = cQuery.ToString();
                  retval.Add( strFullFragment, 1 );
                }
                else
                  return retval;
              }


              // Header-only requests stop after the setup query. The child queries below are built
              // only when full records are wanted, and HeaderOnly on the result records which case
              // applied.
              if ( !bHeaderOnly )
              {
                // Rebuilt on each project pass from cQueryKeys, so every child query filters on
                // the same keys as the setup query.
                cParameterFields = new List<string>();
                foreach ( string strKey in cQueryKeys )
                {
                  // Formatting with "{0}" adds each key unchanged.
                  cParameterFields.Add( string.Format( "{0}", strKey ) );
                }

                // Transducer query
                cFields.Clear();
                // Every child block follows the same steps. It replaces cFields with that table's
                // column names, picks the two- or three-table join fragment, builds the query and
                // adds it with the block's fixed tag. The Clear just before empties the previous
                // list before the variable is rebound.
                cFields = _Database.GetTableFieldNames( _strTransducerDatabaseName );
                if ( bMultiProjectQuery )
                {
                  // Multi-project form: child rows in project P are linked to P's setups through
                  // _SetupId, and those setups to main's by _Id. For child table T and setup table
                  // S this gives " from P.T, P.S, main.S where P.T._SetupId = P.S._Id and P.S._Id
                  // = main.S._Id". The placeholders use arguments 0 to 3.
                  strFullFragment = string.Format( " from {0}.{1}, {0}.{2}, main.{3} where {0}.{1}._SetupId = {0}.{2}._Id and {0}.{2}._Id = main.{3}._Id", entry.Key, TransducersTableName, SetupsTableName, SetupsTableName, SetupsTableName, SetupsTableName );
                }
                else
                {
                  // Single-project form: joins child table T to the setup table within the one
                  // database only, as in " from P.T, P.S where P.T._SetupId = P.S._Id".
                  strFullFragment = string.Format( " from {0}.{1}, {0}.{2} where {0}.{1}._SetupId = {0}.{2}._Id", entry.Key, TransducersTableName, SetupsTableName );
                }
                // The setup table stays the first table argument while the child table is the
                // target. cParameterFields and cQueryValues carry the same filter the setup query
                // used.
                cQuery = CNetSqLiteWrapper.BuildSqlQuery( CNetSqLiteWrapper.DefaultDatabaseName(), ( SetupsTableName ), cParameterFields,
                  cQueryValues, cFields, TransducersTableName, entry.Key, strFullFragment );
                // As in every block below, a null builder returns at once. The collection then
                // holds only the statements added before this table, and HeaderOnly is left unset.
                if ( cQuery != null )
                {
                  strQuery = cQuery.ToString();
                  // Tag 2. Each later block adds its own fixed tag, and tags are not added in
                  // numeric order; for example, 26, 28, 29 and 27 follow tag 6.
                  retval.Add( strQuery, 2 );
                }
                else
                  return retval;

                // TimeFilter query
                cFields.Clear();
                // TimeFilter block, tag 3. It is unconditional: it builds even when the column
                // list is empty, and a null build ends the method.
                cFields = _Database.GetTableFieldNames( _strTimeFilterDatabaseName );
                if ( bMultiProjectQuery )
                {
                  strFullFragment = string.Format( " from {0}.{1}, {0}.{2}, main.{3} where {0}.{1}._SetupId = {0}.{2}._Id and {0}.{2}._Id = main.{3}._Id", entry.Key, TimeFiltersTableName, SetupsTableName, SetupsTableName, SetupsTableName, SetupsTableName );
                }
                else
                {
                  strFullFragment = string.Format( " from {0}.{1}, {0}.{2} where {0}.{1}._SetupId = {0}.{2}._Id", entry.Key, TimeFiltersTableName, SetupsTableName );
                }
                cQuery = CNetSqLiteWrapper.BuildSqlQuery( CNetSqLiteWrapper.DefaultDatabaseName(), ( SetupsTableName ), cParameterFields,
                  cQueryValues, cFields, TimeFiltersTableName, entry.Key, strFullFragment );
                if ( cQuery != null )
                {
                  strQuery = cQuery.ToString();
                  retval.Add( strQuery, 3 );
                }
                else
                  return retval;

                // Throughput query
                cFields.Clear();
                // Throughput block, tag 4, unconditional like the blocks before it.
                cFields = _Database.GetTableFieldNames( _strThroughputDatabaseName );
                if ( bMultiProjectQuery )
                {
                  strFullFragment = string.Format( " from {0}.{1}, {0}.{2}, main.{3} where {0}.{1}._SetupId = {0}.{2}._Id and {0}.{2}._Id = main.{3}._Id", entry.Key, ThroughputsTableName, SetupsTableName, SetupsTableName, SetupsTableName, SetupsTableName );
                }
                else
                {
                  strFullFragment = string.Format( " from {0}.{1}, {0}.{2} where {0}.{1}._SetupId = {0}.{2}._Id", entry.Key, ThroughputsTableName, SetupsTableName );
                }
                cQuery = CNetSqLiteWrapper.BuildSqlQuery( CNetSqLiteWrapper.DefaultDatabaseName(), ( SetupsTableName ), cParameterFields,
                  cQueryValues, cFields, ThroughputsTableName, entry.Key, strFullFragment );
                if ( cQuery != null )
                {
                  strQuery = cQuery.ToString();
                  retval.Add( strQuery, 4 );
                }
                else
                  return retval;

                // TempChannel query
                cFields.Clear();
                // TempChannel block, tag 5, unconditional.
                cFields = _Database.GetTableFieldNames( _strTempChannelDatabaseName );
                if ( bMultiProjectQuery )
                {
                  strFullFragment = string.Format( " from {0}.{1}, {0}.{2}, main.{3} where {0}.{1}._SetupId = {0}.{2}._Id and {0}.{2}._Id = main.{3}._Id", entry.Key, TempChannelsTableName, SetupsTableName, SetupsTableName, SetupsTableName, SetupsTableName );
                }
                else
                {
                  strFullFragment = string.Format( " from {0}.{1}, {0}.{2} where {0}.{1}._SetupId = {0}.{2}._Id", entry.Key, TempChannelsTableName, SetupsTableName );
                }
                cQuery = CNetSqLiteWrapper.BuildSqlQuery( CNetSqLiteWrapper.DefaultDatabaseName(), ( SetupsTableName ), cParameterFields,
                  cQueryValues, cFields, TempChannelsTableName, entry.Key, strFullFragment );
                if ( cQuery != null )
                {
                  strQuery = cQuery.ToString();
                  retval.Add( strQuery, 5 );
                }
                else
                  return retval;

                // StrainChannel query
                cFields.Clear();
                // StrainChannel block, tag 6, unconditional.
                cFields = _Database.GetTableFieldNames( _strStrainChannelDatabaseName );
                if ( bMultiProjectQuery )
                {
                  strFullFragment = string.Format( " from {0}.{1}, {0}.{2}, main.{3} where {0}.{1}._SetupId = {0}.{2}._Id and {0}.{2}._Id = main.{3}._Id", entry.Key, StrainChannelsTableName, SetupsTableName, SetupsTableName, SetupsTableName, SetupsTableName );
                }
                else
                {
                  strFullFragment = string.Format( " from {0}.{1}, {0}.{2} where {0}.{1}._SetupId = {0}.{2}._Id", entry.Key, StrainChannelsTableName, SetupsTableName );
                }
                cQuery = CNetSqLiteWrapper.BuildSqlQuery( CNetSqLiteWrapper.DefaultDatabaseName(), ( SetupsTableName ), cParameterFields,
                  cQueryValues, cFields, StrainChannelsTableName, entry.Key, strFullFragment );
                if ( cQuery != null )
                {
                  strQuery = cQuery.ToString();
                  retval.Add( strQuery, 6 );
                }
                else
                  return retval;

                // Acq Trigger query
                cFields.Clear();
                // Trigger block. Unlike the unconditional blocks, it is skipped when
                // GetTableFieldNames returns no names, so no query, no tag 26 and no early return
                // happen, and the build carries on with the next table.
                cFields = _Database.GetTableFieldNames( _strTriggerDatabaseName );
                if ( cFields.Count() > 0)
                {
                  if ( bMultiProjectQuery )
                  {
                    strFullFragment = string.Format( " from {0}.{1}, {0}.{2}, main.{3} where {0}.{1}._SetupId = {0}.{2}._Id and {0}.{2}._Id = main.{3}._Id", entry.Key, TriggersTableName, SetupsTableName, SetupsTableName, SetupsTableName, SetupsTableName );
                  }
                  else
                  {
                    strFullFragment = string.Format( " from {0}.{1}, {0}.{2} where {0}.{1}._SetupId = {0}.{2}._Id", entry.Key, TriggersTableName, SetupsTableName );
                  }
                  cQuery = CNetSqLiteWrapper.BuildSqlQuery( CNetSqLiteWrapper.DefaultDatabaseName(), ( SetupsTableName ), cParameterFields,
                    cQueryValues, cFields, TriggersTableName, entry.Key, strFullFragment );
                  if ( cQuery != null )
                  {
                    strQuery = cQuery.ToString();
                    retval.Add( strQuery, 26 );
                  }
                  else
                    return retval;
                }

                // Can device query
                cFields.Clear();
                // CanDevice block, conditional like the trigger block: tag 28 only when the table
                // reports columns.
                cFields = _Database.GetTableFieldNames( _strCanDeviceDatabaseName );
                if ( cFields.Count() > 0 )
                {
                  if ( bMultiProjectQuery )
                  {
                    strFullFragment = string.Format( " from {0}.{1}, {0}.{2}, main.{3} where {0}.{1}._SetupId = {0}.{2}._Id and {0}.{2}._Id = main.{3}._Id", entry.Key, CanDevicesTableName, SetupsTableName, SetupsTableName, SetupsTableName, SetupsTableName );
                  }
                  else
                  {
                    strFullFragment = string.Format( " from {0}.{1}, {0}.{2} where {0}.{1}._SetupId = {0}.{2}._Id", entry.Key, CanDevicesTableName, SetupsTableName );
                  }
                  cQuery = CNetSqLiteWrapper.BuildSqlQuery( CNetSqLiteWrapper.DefaultDatabaseName(), ( SetupsTableName ), cParameterFields,
                    cQueryValues, cFields, CanDevicesTableName, entry.Key, strFullFragment );
                  if ( cQuery != null )
                  {
                    strQuery = cQuery.ToString();
                    retval.Add( strQuery, 28 );
                  }
                  else
                    return retval;
                }
                // Can signal query
                cFields.Clear();
                // CanSignal block, conditional: tag 29 only when the table reports columns.
                cFields = _Database.GetTableFieldNames( _strCanSignalDatabaseName );
                if ( cFields.Count() > 0 )
                {
                  if ( bMultiProjectQuery )
                  {
                    strFullFragment = string.Format( " from {0}.{1}, {0}.{2}, main.{3} where {0}.{1}._SetupId = {0}.{2}._Id and {0}.{2}._Id = main.{3}._Id", entry.Key, CanSignalsTableName, SetupsTableName, SetupsTableName, SetupsTableName, SetupsTableName );
                  }
                  else
                  {
                    strFullFragment = string.Format( " from {0}.{1}, {0}.{2} where {0}.{1}._SetupId = {0}.{2}._Id", entry.Key, CanSignalsTableName, SetupsTableName );
                  }
                  cQuery = CNetSqLiteWrapper.BuildSqlQuery( CNetSqLiteWrapper.DefaultDatabaseName(), ( SetupsTableName ), cParameterFields,
                    cQueryValues, cFields, CanSignalsTableName, entry.Key, strFullFragment );
                  if ( cQuery != null )
                  {
                    strQuery = cQuery.ToString();
                    retval.Add( strQuery, 29 );
                  }
                  else
                    return retval;
                }
                // GPS settings query
                cFields.Clear();
                // GPS settings block, conditional: tag 27 only when the table reports columns.
                // This is the last of the four conditional blocks after tag 6.
                cFields = _Database.GetTableFieldNames( _strGPSSettingDatabaseName );
                if ( cFields.Count() > 0 )
                {
                  if ( bMultiProjectQuery )
                  {
                    strFullFragment = string.Format( " from {0}.{1}, {0}.{2}, main.{3} where {0}.{1}._SetupId = {0}.{2}._Id and {0}.{2}._Id = main.{3}._Id", entry.Key, GPSSettingsTableName, SetupsTableName, SetupsTableName, SetupsTableName, SetupsTableName );
                  }
                  else
                  {
                    strFullFragment = string.Format( " from {0}.{1}, {0}.{2} where {0}.{1}._SetupId = {0}.{2}._Id", entry.Key, GPSSettingsTableName, SetupsTableName );
                  }
                  cQuery = CNetSqLiteWrapper.BuildSqlQuery( CNetSqLiteWrapper.DefaultDatabaseName(), ( SetupsTableName ), cParameterFields,
                    cQueryValues, cFields, GPSSettingsTableName, entry.Key, strFullFragment );
                  if ( cQuery != null )
                  {
                    strQuery = cQuery.ToString();
                    retval.Add( strQuery, 27 );
                  }
                  else
                    return retval;
                }
                // SteppedSine Query
                cFields.Clear();
                // SteppedSine block, tag 7, unconditional again. An empty column list still goes
                // to BuildSqlQuery, and a null from it ends the build.
                cFields = _Database.GetTableFieldNames( _strSteppedSineDatabaseName );
                if ( bMultiProjectQuery )
                {
                  strFullFragment = string.Format( " from {0}.{1}, {0}.{2}, main.{3} where {0}.{1}._SetupId = {0}.{2}._Id and {0}.{2}._Id = main.{3}._Id", entry.Key, ( SteppedSinesTableName ), SetupsTableName, SetupsTableName, SetupsTableName, SetupsTableName );
                }
                else
                {
                  strFullFragment = string.Format( " from {0}.{1}, {0}.{2} where {0}.{1}._SetupId = {0}.{2}._Id", entry.Key, SteppedSinesTableName, SetupsTableName );
                }
                cQuery = CNetSqLiteWrapper.BuildSqlQuery( CNetSqLiteWrapper.DefaultDatabaseName(), ( SetupsTableName ), cParameterFields,
                  cQueryValues, cFields, SteppedSinesTableName, entry.Key, strFullFragment );
                if ( cQuery != null )
                {
                  strQuery = cQuery.ToString();
                  retval.Add( strQuery, 7 );
                }
                else
                  return retval;

                // SRS query
                cFields.Clear();
                // SRS block, tag 8, unconditional.
                cFields = _Database.GetTableFieldNames( _strSrsDatabaseName );
                if ( bMultiProjectQuery )
                {
                  strFullFragment = string.Format( " from {0}.{1}, {0}.{2}, main.{3} where {0}.{1}._SetupId = {0}.{2}._Id and {0}.{2}._Id = main.{3}._Id", entry.Key, ( SrssTableName ), SetupsTableName, SetupsTableName, SetupsTableName, SetupsTableName );
                }
                else
                {
                  strFullFragment = string.Format( " from {0}.{1}, {0}.{2} where {0}.{1}._SetupId = {0}.{2}._Id", entry.Key, SrssTableName, SetupsTableName );
                }
                cQuery = CNetSqLiteWrapper.BuildSqlQuery( CNetSqLiteWrapper.DefaultDatabaseName(), ( SetupsTableName ), cParameterFields,
                  cQueryValues, cFields, SrssTableName, entry.Key, strFullFragment );
                if ( cQuery != null )
                {
                  strQuery = cQuery.ToString();
                  retval.Add( strQuery, 8 );
                }
                else
                  return retval;

                // SourceChannel query
                cFields.Clear();
                // SourceChannel block, tag 9, unconditional.
                cFields = _Database.GetTableFieldNames( _strSourceChannelDatabaseName );
                if ( bMultiProjectQuery )
                {
                  strFullFragment = string.Format( " from {0}.{1}, {0}.{2}, main.{3} where {0}.{1}._SetupId = {0}.{2}._Id and {0}.{2}._Id = main.{3}._Id", entry.Key, SourceChannelsTableName, SetupsTableName, SetupsTableName, SetupsTableName, SetupsTableName );
                }
                else
                {
                  strFullFragment = string.Format( " from {0}.{1}, {0}.{2} where {0}.{1}._SetupId = {0}.{2}._Id", entry.Key, SourceChannelsTableName, SetupsTableName );
                }
                cQuery = CNetSqLiteWrapper.BuildSqlQuery( CNetSqLiteWrapper.DefaultDatabaseName(), ( SetupsTableName ), cParameterFields,
                  cQueryValues, cFields, SourceChannelsTableName, entry.Key, strFullFragment );
                if ( cQuery != null )
                {
                  strQuery = cQuery.ToString();
                  retval.Add( strQuery, 9 );
                }
                else
                  return retval;

                // Sound query
                cFields.Clear();
                // Sound block, tag 10, unconditional.
                cFields = _Database.GetTableFieldNames( _strSoundDatabaseName );
                if ( bMultiProjectQuery )
                {
                  strFullFragment = string.Format( " from {0}.{1}, {0}.{2}, main.{3} where {0}.{1}._SetupId = {0}.{2}._Id and {0}.{2}._Id = main.{3}._Id", entry.Key, SoundsTableName, SetupsTableName, SetupsTableName, SetupsTableName, SetupsTableName );
                }
                else
                {
                  strFullFragment = string.Format( " from {0}.{1}, {0}.{2} where {0}.{1}._SetupId = {0}.{2}._Id", entry.Key, SoundsTableName, SetupsTableName );
                }
                cQuery = CNetSqLiteWrapper.BuildSqlQuery( CNetSqLiteWrapper.DefaultDatabaseName(), ( SetupsTableName ), cParameterFields,
                  cQueryValues, cFields, SoundsTableName, entry.Key, strFullFragment );
                if ( cQuery != null )
                {
                  strQuery = cQuery.ToString();
                  retval.Add( strQuery, 10 );
                }
                else
                  return retval;

                // SinRed query
                cFields.Clear();
                // SinRed block, tag 11, unconditional.
                cFields = _Database.GetTableFieldNames( _strSinRedDatabaseName );
                if ( bMultiProjectQuery )
                {
                  strFullFragment = string.Format( " from {0}.{1}, {0}.{2}, main.{3} where {0}.{1}._SetupId = {0}.{2}._Id and {0}.{2}._Id = main.{3}._Id", entry.Key, ( SinRedsTableName ), SetupsTableName, SetupsTableName, SetupsTableName, SetupsTableName );
                }
                else
                {
                  strFullFragment = string.Format( " from {0}.{1}, {0}.{2} where {0}.{1}._SetupId = {0}.{2}._Id", entry.Key, SinRedsTableName, SetupsTableName );
                }
                cQuery = CNetSqLiteWrapper.BuildSqlQuery( CNetSqLiteWrapper.DefaultDatabaseName(), ( SetupsTableName ), cParameterFields,
                  cQueryValues, cFields, SinRedsTableName, entry.Key, strFullFragment );
                if ( cQuery != null )
                {
                  strQuery = cQuery.ToString();
                  retval.Add( strQuery, 11 );
                }
                else
                  return retval;

                // ShockCapture query
                cFields.Clear();
                // ShockCapture block, tag 12, unconditional.
                cFields = _Database.GetTableFieldNames( _strShockCaptureDatabaseName );
                if ( bMultiProjectQuery )
                {
                  strFullFragment = string.Format( " from {0}.{1}, {0}.{2}, main.{3} where {0}.{1}._SetupId = {0}.{2}._Id and {0}.{2}._Id = main.{3}._Id", entry.Key, ( ShockCapturesTableName ), SetupsTableName, SetupsTableName, SetupsTableName, SetupsTableName );
                }
                else
                {
                  strFullFragment = string.Format( " from {0}.{1}, {0}.{2} where {0}.{1}._SetupId = {0}.{2}._Id", entry.Key, ShockCapturesTableName, SetupsTableName );
                }
                cQuery = CNetSqLiteWrapper.BuildSqlQuery( CNetSqLiteWrapper.DefaultDatabaseName(), ( SetupsTableName ), cParameterFields,
                  cQueryValues, cFields, ShockCapturesTableName, entry.Key, strFullFragment );
                if ( cQuery != null )
                {
                  strQuery = cQuery.ToString();
                  retval.Add( strQuery, 12 );
                }
                else
                  return retval;

                // Rpm query
                cFields.Clear();
                // Rpm block, tag 13, unconditional.
                cFields = _Database.GetTableFieldNames( _strRpmDatabaseName );
                if ( bMultiProjectQuery )
                {
                  strFullFragment = string.Format( " from {0}.{1}, {0}.{2}, main.{3} where {0}.{1}._SetupId = {0}.{2}._Id and {0}.{2}._Id = main.{3}._Id", entry.Key, RpmsTableName, SetupsTableName, SetupsTableName, SetupsTableName, SetupsTableName );
                }
                else
                {
                  strFullFragment = string.Format( " from {0}.{1}, {0}.{2} where {0}.{1}._SetupId = {0}.{2}._Id", entry.Key, RpmsTableName, SetupsTableName );
                }
                cQuery = CNetSqLiteWrapper.BuildSqlQuery( CNetSqLiteWrapper.DefaultDatabaseName(), ( SetupsTableName ), cParameterFields,
                  cQueryValues, cFields, RpmsTableName, entry.Key, strFullFragment );
                if ( cQuery != null )
                {
                  strQuery = cQuery.ToString();
                  retval.Add( strQuery, 13 );
                }
                else
                  return retval;

                // Post Resampling query
                cFields.Clear();
                // Resampling block, tag 14, unconditional.
                cFields = _Database.GetTableFieldNames( _strResamplingDatabaseName );
                if ( bMultiProjectQuery )
                {
                  strFullFragment = string.Format( " from {0}.{1}, {0}.{2}, main.{3} where {0}.{1}._SetupId = {0}.{2}._Id and {0}.{2}._Id = main.{3}._Id", entry.Key, ( ResamplingsTableName ), SetupsTableName, SetupsTableName, SetupsTableName, SetupsTableName );
                }
                else
                {
                  strFullFragment = string.Format( " from {0}.{1}, {0}.{2} where {0}.{1}._SetupId = {0}.{2}._Id", entry.Key, ResamplingsTableName, SetupsTableName );
                }
                cQuery = CNetSqLiteWrapper.BuildSqlQuery( CNetSqLiteWrapper.DefaultDatabaseName(), ( SetupsTableName ), cParameterFields,
                  cQueryValues, cFields, ResamplingsTableName, entry.Key, strFullFragment );
                if ( cQuery != null )
                {
                  strQuery = cQuery.ToString();
                  retval.Add( strQuery, 14 );
                }
                else
                  return retval;

                // Post Automation query
                cFields.Clear();
                // PostAutomation block, conditional: tag 25 is added only when the table reports
                // columns, and an empty list skips it without ending the build.
                cFields = _Database.GetTableFieldNames( _strPostAutomationDatabaseName );
                if ( cFields.Count() > 0 )
                {
                  if ( bMultiProjectQuery )
                  {
                    strFullFragment = string.Format( " from {0}.{1}, {0}.{2}, main.{3} where {0}.{1}._SetupId = {0}.{2}._Id and {0}.{2}._Id = main.{3}._Id", entry.Key, PostAutomationsTableName, SetupsTableName, SetupsTableName, SetupsTableName, SetupsTableName );
                  }
                  else
                  {
                    strFullFragment = string.Format( " from {0}.{1}, {0}.{2} where {0}.{1}._SetupId = {0}.{2}._Id", entry.Key, PostAutomationsTableName, SetupsTableName );
                  }
                  cQuery = CNetSqLiteWrapper.BuildSqlQuery( CNetSqLiteWrapper.DefaultDatabaseName(), ( SetupsTableName ), cParameterFields,
                    cQueryValues, cFields, PostAutomationsTableName, entry.Key, strFullFragment );
                  if ( cQuery != null )
                  {
                    strQuery = cQuery.ToString();
                    retval.Add( strQuery, 25 );
                  }
                  else
                    return retval;
                }

                // Processing query
                cFields.Clear();
                // Processing block, tag 15, unconditional.
                cFields = _Database.GetTableFieldNames( _strProcessingDatabaseName );
                if ( bMultiProjectQuery )
                {
                  strFullFragment = string.Format( " from {0}.{1}, {0}.{2}, main.{3} where {0}.{1}._SetupId = {0}.{2}._Id and {0}.{2}._Id = main.{3}._Id", entry.Key, ( ProcessingsTableName ), SetupsTableName, SetupsTableName, SetupsTableName, SetupsTableName );
                }
                else
                {
                  strFullFragment = string.Format( " from {0}.{1}, {0}.{2} where {0}.{1}._SetupId = {0}.{2}._Id", entry.Key, ProcessingsTableName, SetupsTableName );
                }
                cQuery = CNetSqLiteWrapper.BuildSqlQuery( CNetSqLiteWrapper.DefaultDatabaseName(), ( SetupsTableName ), cParameterFields,
                  cQueryValues, cFields, ProcessingsTableName, entry.Key, strFullFragment );
                if ( cQuery != null )
                {
                  strQuery = cQuery.ToString();
                  retval.Add( strQuery, 15 );
                }
                else
                  return retval;

                // Post Processing query
                cFields.Clear();
                // PostProcessing block, tag 16, unconditional.
                cFields = _Database.GetTableFieldNames( _strPostProcessingDatabaseName );
                if ( bMultiProjectQuery )
                {
                  strFullFragment = string.Format( " from {0}.{1}, {0}.{2}, main.{3} where {0}.{1}._SetupId = {0}.{2}._Id and {0}.{2}._Id = main.{3}._Id", entry.Key, ( PostProcessingsTableName ), SetupsTableName, SetupsTableName, SetupsTableName, SetupsTableName );
                }
                else
                {
                  strFullFragment = string.Format( " from {0}.{1}, {0}.{2} where {0}.{1}._SetupId = {0}.{2}._Id", entry.Key, PostProcessingsTableName, SetupsTableName );
                }
                cQuery = CNetSqLiteWrapper.BuildSqlQuery( CNetSqLiteWrapper.DefaultDatabaseName(), ( SetupsTableName ), cParameterFields,
                  cQueryValues, cFields, PostProcessingsTableName, entry.Key, strFullFragment );
                if ( cQuery != null )
                {
                  strQuery = cQuery.ToString();
                  retval.Add( strQuery, 16 );
                }
                else
                  return retval;

                // Octave query
                cFields.Clear();
                // Octave block, tag 17, unconditional.
                cFields = _Database.GetTableFieldNames( _strOctaveDatabaseName );
                if ( bMultiProjectQuery )
                {
                  strFullFragment = string.Format( " from {0}.{1}, {0}.{2}, main.{3} where {0}.{1}._SetupId = {0}.{2}._Id and {0}.{2}._Id = main.{3}._Id", entry.Key, ( OctavesTableName ), SetupsTableName, SetupsTableName, SetupsTableName, SetupsTableName );
                }
                else
                {
                  strFullFragment = string.Format( " from {0}.{1}, {0}.{2} where {0}.{1}._SetupId = {0}.{2}._Id", entry.Key, OctavesTableName, SetupsTableName );
                }
                cQuery = CNetSqLiteWrapper.BuildSqlQuery( CNetSqLiteWrapper.DefaultDatabaseName(), ( SetupsTableName ), cParameterFields,
                  cQueryValues, cFields, OctavesTableName, entry.Key, strFullFragment );
                if ( cQuery != null )
                {
                  strQuery = cQuery.ToString();
                  retval.Add( strQuery, 17 );
                }
                else
                  return retval;

                // InputChannel query
                cFields.Clear();
                // InputChannel block, tag 18, unconditional.
                cFields = _Database.GetTableFieldNames( _strInputChannelDatabaseName );
                if ( bMultiProjectQuery )
                {
                  strFullFragment = string.Format( " from {0}.{1}, {0}.{2}, main.{3} where {0}.{1}._SetupId = {0}.{2}._Id and {0}.{2}._Id = main.{3}._Id", entry.Key, InputChannelsTableName, SetupsTableName, SetupsTableName, SetupsTableName, SetupsTableName );
                }
                else
                {
                  strFullFragment = string.Format( " from {0}.{1}, {0}.{2} where {0}.{1}._SetupId = {0}.{2}._Id", entry.Key, InputChannelsTableName, SetupsTableName );
                }
                cQuery = CNetSqLiteWrapper.BuildSqlQuery( CNetSqLiteWrapper.DefaultDatabaseName(), ( SetupsTableName ), cParameterFields,
                  cQueryValues, cFields, InputChannelsTableName, entry.Key, strFullFragment );
                if ( cQuery != null )
                {
                  strQuery = cQuery.ToString();
                  retval.Add( strQuery, 18 );
                }
                else
                  return retval;

                // TachoChannel query
                cFields.Clear();
                // TachoChannel block, conditional: tag 24 only when the table reports columns.
                cFields = _Database.GetTableFieldNames( _strTachoChannelDatabaseName );
                if ( cFields.Count() > 0 )
                {
                  if ( bMultiProjectQuery )
                  {
                    strFullFragment = string.Format( " from {0}.{1}, {0}.{2}, main.{3} where {0}.{1}._SetupId = {0}.{2}._Id and {0}.{2}._Id = main.{3}._Id", entry.Key, TachoChannelsTableName, SetupsTableName, SetupsTableName, SetupsTableName, SetupsTableName );
                  }
                  else
                  {
                    strFullFragment = string.Format( " from {0}.{1}, {0}.{2} where {0}.{1}._SetupId = {0}.{2}._Id", entry.Key, TachoChannelsTableName, SetupsTableName );
                  }
                  cQuery = CNetSqLiteWrapper.BuildSqlQuery( CNetSqLiteWrapper.DefaultDatabaseName(), ( SetupsTableName ), cParameterFields,
                    cQueryValues, cFields, TachoChannelsTableName, entry.Key, strFullFragment );
                  if ( cQuery != null )
                  {
                    strQuery = cQuery.ToString();
                    retval.Add( strQuery, 24 );
                  }
                  else
                    return retval;
                }

                // Impact query
                cFields.Clear();
                // Impact block, tag 19, unconditional.
                cFields = _Database.GetTableFieldNames( _strImpactDatabaseName );
                if ( bMultiProjectQuery )
                {
                  strFullFragment = string.Format( " from {0}.{1}, {0}.{2}, main.{3} where {0}.{1}._SetupId = {0}.{2}._Id and {0}.{2}._Id = main.{3}._Id", entry.Key, ( ImpactsTableName ), SetupsTableName, SetupsTableName, SetupsTableName, SetupsTableName );
                }
                else
                {
                  strFullFragment = string.Format( " from {0}.{1}, {0}.{2} where {0}.{1}._SetupId = {0}.{2}._Id", entry.Key, ImpactsTableName, SetupsTableName );
                }
                cQuery = CNetSqLiteWrapper.BuildSqlQuery( CNetSqLiteWrapper.DefaultDatabaseName(), ( SetupsTableName ), cParameterFields,
                  cQueryValues, cFields, ImpactsTableName, entry.Key, strFullFragment );
                if ( cQuery != null )
                {
                  strQuery = cQuery.ToString();
                  retval.Add( strQuery, 19 );
                }
                else
                  return retval;

                // Frontend query
                cFields.Clear();
                // Frontend block, tag 20, unconditional.
                cFields = _Database.GetTableFieldNames( _strFrontendDatabaseName );
                if ( bMultiProjectQuery )
                {
                  strFullFragment = string.Format( " from {0}.{1}, {0}.{2}, main.{3} where {0}.{1}._SetupId = {0}.{2}._Id and {0}.{2}._Id = main.{3}._Id", entry.Key, ( FrontendsTableName ), SetupsTableName, SetupsTableName, SetupsTableName, SetupsTableName );
                }
                else
                {
                  strFullFragment = string.Format( " from {0}.{1}, {0}.{2} where {0}.{1}._SetupId = {0}.{2}._Id", entry.Key, FrontendsTableName, SetupsTableName );
                }
                cQuery = CNetSqLiteWrapper.BuildSqlQuery( CNetSqLiteWrapper.DefaultDatabaseName(), ( SetupsTableName ), cParameterFields,
                  cQueryValues, cFields, FrontendsTableName, entry.Key, strFullFragment );
                if ( cQuery != null )
                {
                  strQuery = cQuery.ToString();
                  retval.Add( strQuery, 20 );
                }
                else
                  return retval;

                // Acq query
                cFields.Clear();
                // Acquisition block, tag 21, unconditional.
                cFields = _Database.GetTableFieldNames( _strAcquisitionDatabaseName );
                if ( bMultiProjectQuery )
                {
                  strFullFragment = string.Format( " from {0}.{1}, {0}.{2}, main.{3} where {0}.{1}._SetupId = {0}.{2}._Id and {0}.{2}._Id = main.{3}._Id", entry.Key, ( AcquisitionsTableName ), SetupsTableName, SetupsTableName, SetupsTableName, SetupsTableName );
                }
                else
                {
                  strFullFragment = string.Format( " from {0}.{1}, {0}.{2} where {0}.{1}._SetupId = {0}.{2}._Id", entry.Key, AcquisitionsTableName, SetupsTableName );
                }
                cQuery = CNetSqLiteWrapper.BuildSqlQuery( CNetSqLiteWrapper.DefaultDatabaseName(), ( SetupsTableName ), cParameterFields,
                  cQueryValues, cFields, AcquisitionsTableName, entry.Key, strFullFragment );
                if ( cQuery != null )
                {
                  strQuery = cQuery.ToString();
                  retval.Add( strQuery, 21 );
                }
                else
                  return retval;

                // Saving Query query
                cFields.Clear();
                // Saving block, tag 22, unconditional.
                cFields = _Database.GetTableFieldNames( _strSavingDatabaseName );
                if ( bMultiProjectQuery )
                {
                  strFullFragment = string.Format( " from {0}.{1}, {0}.{2}, main.{3} where {0}.{1}._SetupId = {0}.{2}._Id and {0}.{2}._Id = main.{3}._Id", entry.Key, ( SavingsTableName ), SetupsTableName, SetupsTableName, SetupsTableName, SetupsTableName );
                }
                else
                {
                  strFullFragment = string.Format( " from {0}.{1}, {0}.{2} where {0}.{1}._SetupId = {0}.{2}._Id", entry.Key, SavingsTableName, SetupsTableName );
                }

                cQuery = CNetSqLiteWrapper.BuildSqlQuery( CNetSqLiteWrapper.DefaultDatabaseName(), ( SetupsTableName ), cParameterFields,
                  cQueryValues, cFields, SavingsTableName, entry.Key, strFullFragment );
                if ( cQuery != null )
                {
                  strQuery = cQuery.ToString();
                  retval.Add( strQuery, 22 );
                }
                else
                  return retval;

                // Point query
                cFields.Clear();
                // Points block, tag 23. It is the last child table of a pass, after which the loop
                // moves to the next project.
                cFields = _Database.GetTableFieldNames( _strPointsDatabaseName );
                if ( bMultiProjectQuery )
                {
                  strFullFragment = string.Format( " from {0}.{1}, {0}.{2}, main.{3} where {0}.{1}._SetupId = {0}.{2}._Id and {0}.{2}._Id = main.{3}._Id", entry.Key, ( PointsTableName ), SetupsTableName, SetupsTableName, SetupsTableName, SetupsTableName );
                }
                else
                {
                  strFullFragment = string.Format( " from {0}.{1}, {0}.{2} where {0}.{1}._SetupId = {0}.{2}._Id", entry.Key, PointsTableName, SetupsTableName );
                }
                cQuery = CNetSqLiteWrapper.BuildSqlQuery( CNetSqLiteWrapper.DefaultDatabaseName(), ( SetupsTableName ), cParameterFields,
                  cQueryValues, cFields, PointsTableName, entry.Key, strFullFragment );
                if ( cQuery != null )
                {
                  strQuery = cQuery.ToString();
                  retval.Add( strQuery, 23 );
                }
                else
                  return retval;
              }
            }
            // Reached only when the setup columns existed and no build returned null. The result
            // then records whether child queries were left out.
            retval.HeaderOnly = bHeaderOnly;
          }
        }
      }
      // Returns the collection on every path: empty after failed preconditions or no setup
      // columns, partial after a null build, and complete otherwise.
      return retval;
    }
  }
}
