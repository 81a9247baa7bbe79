/*
 * Lets the user choose a lower and an upper entry from two drop-down lists of Octave1_3 bands,
 * correcting the pair of indexes so the upper entry sits above the lower one. The caller sets both
 * lists and any captions, calls Initialize to bind copies to the combo boxes, and may then set
 * SelectedLowerFreq or SelectedUpperFreq. Each user change goes through a SelectedIndexChanged
 * handler into ValidateFreqs, which adjusts the indexes and stores the chosen items before the
 * handler raises LowerFrequencyChanged or UpperFrequencyChanged. Handlers are detached around
 * programmatic selections, and IsValidatingFreqs plus two re-entrancy flags stop validation
 * feeding back into itself.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ELSAVIO.Common.Logging;

namespace tallaTra.FreqMinMaxSelector
{
	/// <summary>
	/// Control permettant de sélectionner une fréquence min et max qui font partie de la liste passée en propriété.
	/// de plus cette liste doit étre triée par fréquences min et max croissantes.
	/// Les valeurs des comboBoxe minFreq et maxFreq sont contraintes par programmation, car liées.
	/// Ex : maxFreq doit être supérieur à minFreq.
	/// </summary>
	public partial class FreqMinMaxSelector : UserControl
	{
		/// <summary>
		/// Copies made by the list setters; Initialize binds further copies to the combo boxes, so
		/// later list changes reach the screen only after another Initialize call.
		/// </summary>
		private List<Octave1_3> listOfUpperFrequencies;
		private List<Octave1_3> listOfLowerFrequencies;

		private Octave1_3 selectedUpperFreq;
		private Octave1_3 selectedLowerFreq;

		/// <summary>
		/// These captions are read only by Initialize, so they must be set before it to replace the
		/// designer texts.
		/// </summary>
		public string UpperFrequenciesLabel { get; set; } = "Upper freq.";

		public string UpperFrequenciesUnit { get; set; } = "Hz";

		public string LowerFrequenciesLabel { get; set; } = "Lower freq.";

		public string LowerFrequenciesUnit { get; set; } = "Hz";

		public FreqMinMaxSelector()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Both lists must be set first, otherwise copying a null list throws and the method logs
		/// the error and returns false. Each box's handler is detached while its data source and
		/// selection are reset, so rebinding neither runs validation nor raises change events; one
		/// ValidateFreqs call then corrects the pair.
		/// </summary>
		public bool Initialize(string displayMember, string valueMember)
		{
			bool success = false;

			try
			{
				label2.Text = UpperFrequenciesLabel;
				label6.Text = UpperFrequenciesUnit;

				label1.Text = LowerFrequenciesLabel;
				label5.Text = LowerFrequenciesUnit;

				comboBoxLowerFreq.SelectedIndexChanged -= ComboBoxLowerFreq_SelectedIndexChanged;
				comboBoxLowerFreq.DataSource = new List<Octave1_3>(listOfLowerFrequencies);
				comboBoxLowerFreq.DisplayMember = displayMember;
				comboBoxLowerFreq.ValueMember = valueMember;
				comboBoxLowerFreq.SelectedItem = SelectedLowerFreq;
				comboBoxLowerFreq.DropDownStyle = ComboBoxStyle.DropDownList;
				comboBoxLowerFreq.SelectedIndexChanged += ComboBoxLowerFreq_SelectedIndexChanged;

				comboBoxUpperFreq.SelectedIndexChanged -= ComboBoxUpperFreq_SelectedIndexChanged;
				comboBoxUpperFreq.DataSource = new List<Octave1_3>(listOfUpperFrequencies);
				comboBoxUpperFreq.DisplayMember = displayMember;
				comboBoxUpperFreq.ValueMember = valueMember;
				comboBoxUpperFreq.SelectedItem = SelectedUpperFreq;
				comboBoxUpperFreq.DropDownStyle = ComboBoxStyle.DropDownList;
				comboBoxUpperFreq.SelectedIndexChanged += ComboBoxUpperFreq_SelectedIndexChanged;

				ValidateFreqs();

				success = true;
			}
			catch (Exception ex)
			{
				Logger.Error(ex);
			}

			return success;
		}

		#region Events

		/// <summary>
		/// S'exécute au changement de valeur de fréquence min.
		/// </summary>
		public event EventHandler LowerFrequencyChanged;

		/// <summary>
		/// S'exécute au changement de valeur de fréquence max.
		/// </summary>
		public event EventHandler UpperFrequencyChanged;
		#endregion

		#region Properties
		public List<Octave1_3> ListOfUpperFrequencies
		{
			get { return listOfUpperFrequencies; }
			set
			{
				if (value == null)
					return;

				// Null is ignored and the previous list kept; any other list is copied, so later
				// edits to the caller's list are not seen.
				listOfUpperFrequencies = new List<Octave1_3>(value);
			}
		}

		public List<Octave1_3> ListOfLowerFrequencies
		{
			get { return listOfLowerFrequencies; }
			set
			{
				if (value == null)
					return;

				listOfLowerFrequencies = new List<Octave1_3>(value);
			}
		}

		public Octave1_3 SelectedUpperFreq
		{
			get
			{
				return selectedUpperFreq;
			}
			set
			{
				if (value == null)
					return;

				// Does nothing before Initialize has bound the data source, or when no entry
				// matches.
				if (comboBoxUpperFreq.DataSource == null)
					return;

				// Matches by exact FMin, FMax and FOctave values, so an equal Octave1_3 built
				// elsewhere selects the bound entry, and the stored field holds that entry.
				Octave1_3 o13 = (comboBoxUpperFreq.DataSource as List<Octave1_3>).Find(x => x.FMin == value.FMin && x.FMax == value.FMax && x.FOctave == value.FOctave);

				if (o13 == null)
					return;

				bool success = true;

				// During ValidateFreqs the box already holds this item, so only the field is
				// updated; otherwise the handler is detached so this selection does not trigger
				// validation or UpperFrequencyChanged.
				if (!IsValidatingFreqs)
				{
					try
					{
						comboBoxUpperFreq.SelectedIndexChanged -= ComboBoxUpperFreq_SelectedIndexChanged;
						comboBoxUpperFreq.SelectedItem = o13;
					}
					catch
					{
						// A failed assignment leaves the stored selection unchanged.
						success = false;
					}
					finally
					{
						comboBoxUpperFreq.SelectedIndexChanged += ComboBoxUpperFreq_SelectedIndexChanged;
					}
				}

				if (success)
					selectedUpperFreq = o13;
			}
		}

		/// <summary>
		/// Same rules as SelectedUpperFreq, applied to the lower box.
		/// </summary>
		public Octave1_3 SelectedLowerFreq
		{
			get
			{
				return selectedLowerFreq;
			}
			set
			{
				if (value == null)
					return;

				if (comboBoxLowerFreq.DataSource == null)
					return;

				Octave1_3 o13 = (comboBoxLowerFreq.DataSource as List<Octave1_3>).Find(x => x.FMin == value.FMin && x.FMax == value.FMax && x.FOctave == value.FOctave);

				if (o13 == null)
					return;

				bool success = true;

				if (!IsValidatingFreqs)
				{
					try
					{
						comboBoxLowerFreq.SelectedIndexChanged -= ComboBoxLowerFreq_SelectedIndexChanged;
						comboBoxLowerFreq.SelectedItem = o13;
					}
					catch
					{
						success = false;
					}
					finally
					{
						comboBoxLowerFreq.SelectedIndexChanged += ComboBoxLowerFreq_SelectedIndexChanged;
					}
				}

				if (success)
					selectedLowerFreq = o13;
			}
		}
		#endregion

		#region Private methods
		/// <summary>
		/// True while ValidateFreqs runs; blocks re-entry and makes the Selected setters leave the
		/// combo boxes alone.
		/// </summary>
		public bool IsValidatingFreqs
		{
			get;
			private set;
		}

		/// <summary>
		/// Works on indexes only, so it relies on both lists having the same length and matching
		/// order, sorted ascending as the class summary requires; it skips when either box has no
		/// selection (index -1) or the counts differ or are zero.
		/// </summary>
		private void ValidateFreqs()
		{
			if (IsValidatingFreqs)
				return;

			IsValidatingFreqs = true;

			int negativeIndex = 0;

			if (comboBoxLowerFreq.SelectedIndex < negativeIndex || comboBoxUpperFreq.SelectedIndex < negativeIndex)
			{
				IsValidatingFreqs = false;
				return;
			}

			if (!(ListOfLowerFrequencies.Count > 0 &&
				ListOfLowerFrequencies.Count == ListOfUpperFrequencies.Count))
			{
				IsValidatingFreqs = false;
				return;
			}

			try
			{
				comboBoxLowerFreq.SelectedIndexChanged -= ComboBoxLowerFreq_SelectedIndexChanged;
				comboBoxUpperFreq.SelectedIndexChanged -= ComboBoxUpperFreq_SelectedIndexChanged;

				int lastIndex = ListOfLowerFrequencies.Count - 1;

				if (comboBoxLowerFreq.SelectedIndex > lastIndex)
				{
					comboBoxLowerFreq.SelectedIndex = lastIndex;
				}

				// cas ou on selectionne le dernier element de la liste pour minFreq, il faut
				// donc aussi sélectionné l'avant dernier element
				if (comboBoxUpperFreq.SelectedIndex == lastIndex && comboBoxLowerFreq.SelectedIndex == lastIndex)
				{
					comboBoxLowerFreq.SelectedIndex = lastIndex - 1;
				}

				if (comboBoxLowerFreq.SelectedIndex == 0 && comboBoxUpperFreq.SelectedIndex == 0)
				{
					// Both at the first entry: upper moves to the second so it stays above lower.
					comboBoxUpperFreq.SelectedIndex = 1;
				}

				// validation de la comboBoxUpperFreq
				if (comboBoxLowerFreq.SelectedIndex >= comboBoxUpperFreq.SelectedIndex &&
					comboBoxUpperFreq.SelectedIndex != lastIndex &&
					comboBoxLowerFreq.SelectedIndex != lastIndex)
				{
					// With 5 entries (lastIndex 4), lower 3 and upper 2 becomes lower 3, upper 4.
					comboBoxUpperFreq.SelectedIndex = comboBoxLowerFreq.SelectedIndex + 1;
				}

				// validation de la comboBoxLowerFreq
				if (comboBoxLowerFreq.SelectedIndex >= comboBoxUpperFreq.SelectedIndex &&
					comboBoxUpperFreq.SelectedIndex != 0)
				{
					// Covers cases where lower sits at lastIndex; lower 4 and upper 2 with
					// lastIndex 4 skip the step above and end as lower 1, upper 2.
					comboBoxLowerFreq.SelectedIndex = comboBoxUpperFreq.SelectedIndex - 1;
				}

				// correction de problemes de valeur
				if (comboBoxLowerFreq.SelectedIndex > comboBoxUpperFreq.SelectedIndex &&
					comboBoxUpperFreq.SelectedIndex == 0)
				{
					// Upper at 0 with lower above it resets the pair to the first two entries.
					comboBoxLowerFreq.SelectedIndex = 0;
					comboBoxUpperFreq.SelectedIndex = 1;
				}

				// Stores the corrected items; with IsValidatingFreqs set, these setters update
				// only the fields.
				SelectedLowerFreq = (Octave1_3)comboBoxLowerFreq.SelectedItem;
				SelectedUpperFreq = (Octave1_3)comboBoxUpperFreq.SelectedItem;

				IsValidatingFreqs = false;
			}
			finally
			{
				comboBoxLowerFreq.SelectedIndexChanged += ComboBoxLowerFreq_SelectedIndexChanged;
				comboBoxUpperFreq.SelectedIndexChanged += ComboBoxUpperFreq_SelectedIndexChanged;
			}
		}
		#endregion

		#region Events management

		/// <summary>
		/// Re-entrancy flags: a handler that fires again while its own run is still in progress
		/// returns at once.
		/// </summary>
		private bool comboBoxLowerFreqValueChanged
		{
			get;
			set;
		}

		private bool comboBoxUpperFreqValueChanged
		{
			get;
			set;
		}

		/// <summary>
		/// Evenement appelant a chaque changement du selectedIndex de la comboBox de frequence maximum.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ComboBoxUpperFreq_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (comboBoxUpperFreqValueChanged)
				return;
			
			try
			{
				comboBoxUpperFreqValueChanged = true;

				ValidateFreqs();

				// Raised after validation, so subscribers read the corrected selections; only
				// UpperFrequencyChanged is raised here, even when validation also moved the lower
				// box.
				UpperFrequencyChanged?.Invoke(this, EventArgs.Empty);
			}
			catch(Exception ex)
			{
				// Exceptions from validation or from subscribers are logged, not rethrown.
				Logger.Error(ex);
			}
			finally
			{
				comboBoxUpperFreqValueChanged = false;
			}
		}
		
		/// <summary>
		/// Evenement appelant a chaque changement du selectedIndex de la comboBox de frequence minimum.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ComboBoxLowerFreq_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Same flow as the upper handler, raising LowerFrequencyChanged instead.
			if (comboBoxLowerFreqValueChanged)
				return;

			try
			{
				comboBoxLowerFreqValueChanged = true;
				
				ValidateFreqs();

				LowerFrequencyChanged?.Invoke(this, EventArgs.Empty);
			}
			catch (Exception ex)
			{
				Logger.Error(ex);
			}
			finally
			{
				comboBoxLowerFreqValueChanged = false;
			}
		}
		#endregion
	}
}
