using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// DPS and HPS read-out of the training dummy fight. The dummy's hooks add each hit and heal to the
/// current counters of the role that made it; its Target Dummy effect moves the counters into the
/// sample lists on each of its ticks and zeroes them. The shown rate of a role is the average of
/// its last MAX_SAMPLE_SIZE samples.
/// </summary>
public class TrainingDummyUIController : MonoBehaviour
{
    public const int MAX_SAMPLE_SIZE = 10;

    public float currentTankDPS;
    public float currentBerzerkerDPS;
    public float currentRangerDPS;
    public float currentHealerDPS;
    public float currentOtherDPS;

    public float currentTankHPS;
    public float currentBerzerkerHPS;
    public float currentRangerHPS;
    public float currentHealerHPS;

    public List<float> previousTankDPSSamples = new List<float>();
    public List<float> previousBerzerkerDPSSamples = new List<float>();
    public List<float> previousRangerDPSSamples = new List<float>();
    public List<float> previousHealerDPSSamples = new List<float>();
    public List<float> previousOtherDPSSamples = new List<float>();

    public List<float> previousTankHPSSamples = new List<float>();
    public List<float> previousBerzerkerHPSSamples = new List<float>();
    public List<float> previousRangerHPSSamples = new List<float>();
    public List<float> previousHealerHPSSamples = new List<float>();

    public Text TankDPSText;
    public Text BerzerkerDPSText;
    public Text RangerDPSText;
    public Text HealerDPSText;
    public Text OtherDPSText;
    public Text TotalDPSText;

    public Text TankHPSText;
    public Text BerzerkerHPSText;
    public Text RangerHPSText;
    public Text HealerHPSText;
    public Text TotalHPSText;

    void Update()
    {
        float tankDPS = average(previousTankDPSSamples);
        float berzerkerDPS = average(previousBerzerkerDPSSamples);
        float rangerDPS = average(previousRangerDPSSamples);
        float healerDPS = average(previousHealerDPSSamples);
        float otherDPS = average(previousOtherDPSSamples);

        float tankHPS = average(previousTankHPSSamples);
        float berzerkerHPS = average(previousBerzerkerHPSSamples);
        float rangerHPS = average(previousRangerHPSSamples);
        float healerHPS = average(previousHealerHPSSamples);

        TankDPSText.text = formatRate(tankDPS);
        BerzerkerDPSText.text = formatRate(berzerkerDPS);
        RangerDPSText.text = formatRate(rangerDPS);
        HealerDPSText.text = formatRate(healerDPS);
        OtherDPSText.text = formatRate(otherDPS);
        TotalDPSText.text = formatRate(tankDPS + berzerkerDPS + rangerDPS + healerDPS + otherDPS);

        TankHPSText.text = formatRate(tankHPS);
        BerzerkerHPSText.text = formatRate(berzerkerHPS);
        RangerHPSText.text = formatRate(rangerHPS);
        HealerHPSText.text = formatRate(healerHPS);
        TotalHPSText.text = formatRate(tankHPS + berzerkerHPS + rangerHPS + healerHPS);
    }

    private static float average(List<float> samples)
    {
        return samples.Count == 0 ? 0f : samples.Average();
    }

    private static string formatRate(float rate)
    {
        return Mathf.RoundToInt(rate).ToString("n0");
    }
}
