using UnityEngine;
using UnityEngine.UI;

public class Script : MonoBehaviour
{
    AudioSource sounds;
    public Text[] text;
    public Toggle[] toggles;
    public Toggle toggleForce;
    public Slider Sliderdelay;
    public Text sliderText;
    public Text scheduleType;
    public Text SystemTime;
    public int fullTime;
    public double period;
    public int index;
    public TextMesh debugText;
    int[] currentTimesHours = new int[20];
    int[] currentTimesMins = new int[20];
    string lastScheduleType;
    int lastDelay;
    public Transform highlight;

    bool ringed;

    void Awake()
    {
        //disable vsync and max frame rate
        QualitySettings.vSyncCount = 0;
        // Unity ignores targetFrameRate while vSyncCount is non-zero, so vsync has to be off for
        // the 60 fps cap to apply.
        Application.targetFrameRate = 60;
    }

    //running on startup
    void Start()
    {
        ringed = false;

        //run FixClock to initiate it
        FixClock();

        //set AudioSource to a variable
        sounds = GetComponent<AudioSource>();

        //get current day of the week
        string curDay = System.DateTime.Now.DayOfWeek.ToString();

        //decide what the initial schedule type should be
        if (curDay == "Monday" || curDay == "Tuesday" || curDay == "Thursday" || curDay == "Friday")
        {
            scheduleType.text = "Hybrid Schedule";
        }
        else if (curDay == "Wednesday")
        {
            scheduleType.text = "Full remote Schedule";
        }
        else
        {
            // No branch in updateTimes matches this text, so the bell times keep whatever they
            // held before (all zero at startup).
            scheduleType.text = "Learn to Spell";
        }
        
        //refresh the schedule
        updateTimes();
        // resetPeriod reads fullTime and the bell arrays, so it must run after FixClock and
        // updateTimes.
        resetPeriod();
    }

    // Update is called once per frame
    void Update()
    {
        //updates the system time
        FixClock();

        //main logic
        checkTimes();
        
    //text and button stuff
        
        //if mousebutton is pressed or held
        if (Input.GetMouseButton(0))
        {
            //update slider text
            sliderText.text = Sliderdelay.value + " second delay";

            //if slider value changes
            if (lastDelay != (int) Sliderdelay.value)
            {
                //reset bell
                ringed = false;
            }

        }
        //if mouse button is released
        else if (Input.GetMouseButtonUp(0))
        {
            //update slider text
            sliderText.text = Sliderdelay.value + " second delay";

            //if schedule is changed
            if (!scheduleType.text.Equals(lastScheduleType))
            {
                //refresh schedule
                updateTimes();
                // lastScheduleType is overwritten every frame, so this only sees a change that
                // lands on the release frame itself.
                resetPeriod();
            }
        }

        //save values for the next frame to compare
        lastScheduleType = scheduleType.text;
        // Truncated to whole seconds, so slider moves smaller than one second do not re-arm the
        // bell.
        lastDelay = (int) Sliderdelay.value;
    }

    //converts time values to seconds.
    public int secondsAtTime(int hour, int minute)
    {
        // Seconds since midnight, e.g. 7:28 gives 26880; the 24:00 placeholder gives 86400, which
        // fullTime never reaches.
        return ((hour * 60 * 60) + (minute * 60));
    }

    //main logic for bells
    public void checkTimes()
    {
        //check if the clock is back before the last bell rung, as it is after midnight
        if (index >= 0 && fullTime < secondsAtTime(currentTimesHours[index], currentTimesMins[index]))
        {
            //start the day over
            resetPeriod();
            // The time has wrapped past midnight, so the day's bells must be able to ring again.
            ringed = false;
        }

        //check for end of day
        if (index != 19)
        {
            //get current time and delay times
            int full = fullTime + (int) Sliderdelay.value + 1;

            //get next time in questions
            int next = secondsAtTime(currentTimesHours[index + 1], currentTimesMins[index + 1]);

            //check if bell hasn't rung, and next bell is in the delay time, and next bell is on
            if (ringed == false && toggles[index + 1].isOn && next <= full)
            {
                //play bell sound
                sounds.Play();
                //set bell to be rung
                ringed = true;
            }

            //check if current time is later than next time
            if (next <= fullTime)
            {
                //check if next time bell is on and forced bells are on
                if (toggles[index + 1].isOn && toggleForce.isOn)
                {
                    //play bell sound
                    sounds.Play();
                }

                //reset period counter
                resetPeriod();

                //reset the bell ring value
                ringed = false;
            }
        }
    }

    //updates the on screen clock
    public void FixClock()
    {
        //get time and seperate into hours min and seconds
        int hours = System.DateTime.Now.Hour;
        int mins = System.DateTime.Now.Minute;
        int secs = System.DateTime.Now.Second;

        //convert to seconds
        fullTime = (secondsAtTime(hours, mins) + secs);

        //set the clock
        SystemTime.text = (((hours + 11) % 12) + 1) + ":" + mins.ToString("00") + ":" + secs.ToString("00");
    }

    //updates period calculations
    public void resetPeriod()
    {
        //reset period and index
        period = 0;
        // -1 together with period 0 marks that no bell time has passed yet.
        index = -1;

        //compare current times against bell times, and count how many bells have rung. then calculate your period
        for (int i = 0; i < 20; i++)
        {
            // The last match wins, so the times must be in ascending order.
            if (fullTime >= secondsAtTime(currentTimesHours[i], currentTimesMins[i]))
            {
                debugText.text = i + "";
                index = i;
                // Even i gives i/2 + 1 and odd i gives (i + 1)/2 + 1, e.g. i = 3 gives 3. At i =
                // 19 this is 11 % 11 = 0.
                period = (Mathf.Ceil((float) i / 2 + 0.5f) + (i % 2)) % 11;
            }
        }

        //positions the highlighter to your current period
        highlight.transform.position = new Vector3(highlight.transform.position.x, (float) (-0.776714285714*(period - 1) + 2.966), highlight.transform.position.z);
    }


    //updates the on screen view of the bell schedule
    public void updateTimes()
    {
        if (scheduleType.text.Equals("Hybrid Schedule"))
        {
            //variables for time between mins, aswell as alt time between mins
            int timemins = 30;
            int alttimemins = 5;

            //fills in values for beginning of the day
            currentTimesHours[0] = 7;
            currentTimesMins[0] = 28;
            currentTimesHours[1] = 8;
            currentTimesMins[1] = 2;

            //fills in the rest of the times using the hardcoded schedule intervals
            for (int i = 2; i < 20; i++)
            {
                // Even indices start a period 5 minutes after the previous end. Odd indices end it
                // 30 minutes after its start.
                if (i % 2 == 0)
                {
                    // Minute overflow carries into the hour, e.g. 7:58 + 5 gives 8:03.
                    currentTimesHours[i] = currentTimesHours[i - 1] + ((currentTimesMins[i - 1] + alttimemins) / 60);
                    currentTimesMins[i] = (currentTimesMins[i - 1] + alttimemins) % 60;
                }
                else
                {
                    currentTimesHours[i] = currentTimesHours[i - 1] + ((currentTimesMins[i - 1] + timemins) / 60);
                    currentTimesMins[i] = (currentTimesMins[i - 1] + timemins) % 60;
                }
            }
        }
        else if (scheduleType.text.Equals("Full remote Schedule"))
        {
            //variables for time between mins, aswell as alt time between mins
            int timemins = 30;
            int alttimemins = 5;

            //fills in values for beginning of the day
            currentTimesHours[0] = 9;
            currentTimesMins[0] = 30;

            //fills in the rest of the times using the hardcoded schedule intervals
            for (int i = 1; i < 18; i++)
            {
                if (i % 2 == 0)
                {
                    currentTimesHours[i] = currentTimesHours[i - 1] + ((currentTimesMins[i - 1] + alttimemins) / 60);
                    currentTimesMins[i] = (currentTimesMins[i - 1] + alttimemins) % 60;
                }
                else
                {
                    currentTimesHours[i] = currentTimesHours[i - 1] + ((currentTimesMins[i - 1] + timemins) / 60);
                    currentTimesMins[i] = (currentTimesMins[i - 1] + timemins) % 60;
                }
            }

            //fills in extra values that aren't in the schedule
            currentTimesHours[18] = 24;
            currentTimesMins[18] = 0;
            currentTimesHours[19] = 24;
            currentTimesMins[19] = 0;
        }


        //updates the on screen text for all bells
        text[0].text = (((currentTimesHours[0] - 1) % 12) + 1) + ":" + currentTimesMins[0].ToString("00") + " - " +
                       (((currentTimesHours[1] - 1) % 12) + 1) + ":" + currentTimesMins[1].ToString("00");

        text[1].text = (((currentTimesHours[2] - 1) % 12) + 1) + ":" + currentTimesMins[2].ToString("00") + " - " +
                       (((currentTimesHours[3] - 1) % 12) + 1) + ":" + currentTimesMins[3].ToString("00");

        text[2].text = (((currentTimesHours[4] - 1) % 12) + 1) + ":" + currentTimesMins[4].ToString("00") + " - " +
                       (((currentTimesHours[5] - 1) % 12) + 1) + ":" + currentTimesMins[5].ToString("00");

        text[3].text = (((currentTimesHours[6] - 1) % 12) + 1) + ":" + currentTimesMins[6].ToString("00") + " - " +
                       (((currentTimesHours[7] - 1) % 12) + 1) + ":" + currentTimesMins[7].ToString("00");

        text[4].text = (((currentTimesHours[8] - 1) % 12) + 1) + ":" + currentTimesMins[8].ToString("00") + " - " +
                       (((currentTimesHours[9] - 1) % 12) + 1) + ":" + currentTimesMins[9].ToString("00");

        text[5].text = (((currentTimesHours[10] - 1) % 12) + 1) + ":" + currentTimesMins[10].ToString("00") + " - " +
                       (((currentTimesHours[11] - 1) % 12) + 1) + ":" + currentTimesMins[11].ToString("00");

        text[6].text = (((currentTimesHours[12] - 1) % 12) + 1) + ":" + currentTimesMins[12].ToString("00") + " - " +
                       (((currentTimesHours[13] - 1) % 12) + 1) + ":" + currentTimesMins[13].ToString("00");

        text[7].text = (((currentTimesHours[14] - 1) % 12) + 1) + ":" + currentTimesMins[14].ToString("00") + " - " +
                       (((currentTimesHours[15] - 1) % 12) + 1) + ":" + currentTimesMins[15].ToString("00");

        text[8].text = (((currentTimesHours[16] - 1) % 12) + 1) + ":" + currentTimesMins[16].ToString("00") + " - " +
                       (((currentTimesHours[17] - 1) % 12) + 1) + ":" + currentTimesMins[17].ToString("00");

        text[9].text = (((currentTimesHours[18] - 1) % 12) + 1) + ":" + currentTimesMins[18].ToString("00") + " - " +
                       (((currentTimesHours[19] - 1) % 12) + 1) + ":" + currentTimesMins[19].ToString("00");
    }
}
